/*
 * Keeps controls in ControlShelf by name and drives their lifecycle. Names are turned into types
 * by reflection, new controls are built, and existing ones are shown, hidden or destroyed. send
 * forwards a message to a control's model. The JSON form fills the show and hide lists that the
 * parameterless del_unuse_control relies on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class MVCManager
{
	public MainCore _root;

	public Dictionary<string, ControlBase> ControlShelf;
			
	private string[] hideArrStr;
	private string[] showArrStr;
	public MVCManager()
	{				
		this.ControlShelf = new Dictionary<string, ControlBase>();			
	}

    public virtual void log()
    {
    }
 
	public virtual ModelBase get_model(string controlName)
	{
		// 判断是否存在当前模型
		if (!ControlShelf.ContainsKey(controlName))
			return null;
		// Null is returned both for an unknown name and for a control without a model.
		ModelBase model = ControlShelf[controlName].Modeler;
		if (model != null)
			return model;
        return null;        
	}    
	
	public virtual void send(string controlName, string functionName)
    {
		send (controlName, functionName, null);
    }     
	
	public virtual bool send(string controlName, string functionName, object data)
	{		
        ModelBase c = get_model(controlName);
		if (c != null)	
		{
			// Because of DontRequireReceiver, true is returned whenever the model exists, even if
			// nothing handles functionName.
			c.SendMessage(functionName, data, SendMessageOptions.DontRequireReceiver);			
			return true;
		}
		return false;
	}

	/*
	 * 根据控制器移除其他不用的控制器
	 */
	public virtual void add_control_arr(string[] controlArr){
		add_control_arr(controlArr,true);
	}

	public virtual void add_control_arr(string[] controlArr,bool isDeleteUnUse){
		for (int i=0;i<controlArr.Length;i++) {
			// Type.GetType needs a name it can resolve, and unresolved names are only logged. An
			// instance is created even for a name already on the shelf; add_control then just
			// shows the stored control.
			Type t=Type.GetType(controlArr[i]);
			if (t!=null) {
				ControlBase cb=Activator.CreateInstance(t) as ControlBase;
				add_control(controlArr[i],cb);
			}else{
				_root.log("不存在Control："+controlArr[i]);
			}
		}

		if (isDeleteUnUse)
			del_unuse_control(controlArr);
	}

	public virtual void add_control_json(JSONNode controlArr){
		add_control_json(controlArr,true);
		
	}
	
	public virtual void add_control_json(JSONNode controlArr,bool isDeleteUnUse){
		//打开哪些
		showArrStr=new string[controlArr["CreateOrShow"].Count];
		for (int i=0;i<controlArr["CreateOrShow"].Count;i++) {
			showArrStr[i]=(string)controlArr["CreateOrShow"][i];
		}
		//隐藏哪些
		hideArrStr=new string[controlArr["Hide"].Count];
		for (int i=0;i<controlArr["Hide"].Count;i++) {
			hideArrStr[i]=(string)controlArr["Hide"][i];
		}
		//创建或者打开窗口
		if(controlArr["CreateOrShow"].Count>0)
			add_control_arr(showArrStr,false);
		//删除打开记录中没有的信息，删除某些记录
		if (isDeleteUnUse)
			del_unuse_control();
	}

	/// <summary>
	/// add_control_json must have run first, because this reads hideArrStr and showArrStr.
	/// </summary>
	public void del_unuse_control(){
		for (int i=0;i<hideArrStr.Length;i++) {
			hide_control(hideArrStr[i]);
		}
		string[] tempArr=new string[hideArrStr.Length+showArrStr.Length];
		hideArrStr.CopyTo(tempArr,0);
		showArrStr.CopyTo(tempArr,hideArrStr.Length);
	//关闭不需要的构造器
		del_unuse_control(tempArr);
	}
	//删除不在controlArr的构造器
	public virtual void del_unuse_control(string[] controlArr){

		// The keys are copied first because removing from a dictionary while enumerating its Keys
		// throws.
		List<string> reomveArr=new List<string>();
		Dictionary<string, ControlBase>.KeyCollection keys= ControlShelf.Keys;
		foreach(string k in keys){
			reomveArr.Add(k);
		}
			
		for (int i=0;i<reomveArr.Count;i++){
			bool hasThis=false;
			for (int j=0;j<controlArr.Length;j++){
				if (reomveArr[i]==controlArr[j]){
					hasThis=true;
				}
			}
			if (!hasThis){
				del_control(reomveArr[i]);
			}
		}
	}

	//	加入控制类
	public virtual void add_control(string name,ControlBase control)
	{
		if (control == null)
		{					
			ControlShelf[name].show();	
            return;
		}			
				
		if (!ControlShelf.ContainsKey(name))
		{		
			ControlShelf[name] = control;								
			control.Build ();	
		}
		else
		{			
			ControlShelf[name].show();					
		}					
	}

    //隐藏
    public virtual void hide_control(string name)
    {
        if (ControlShelf.ContainsKey(name))
        {
            ControlShelf[name].hide();
        }
    }

    //	删除
    public virtual void del_control(string name)
	{
		if (ControlShelf.ContainsKey(name))
		{			
			ControlShelf[name].Destroy();			
			ControlShelf.Remove(name);
		}
	}
}
