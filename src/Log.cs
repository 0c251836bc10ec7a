/*
 * Queues log messages. Each show call prints the oldest one through the C_LogPrototype control, or
 * through Debug.Log when that control has no model.
 */
using UnityEngine;
using System.Collections.Generic;

public class Log
{
	public MainCore _root;

	private List<string> logMsg;
    public Log()
    {       
        logMsg = new List<string>();        
    }
    
    public virtual  void add(object o)
    {        
        logMsg.Add(o.ToString());        
    }

    public virtual void show()
    {
        if (logMsg.Count > 0)
        {
            string s;
            s = logMsg[0];
            logMsg.RemoveAt(0);
					
            if(!_root.MVCManagerInc.send("C_LogPrototype", "print", s))
            	Debug.Log(s);
        }
    }
}
