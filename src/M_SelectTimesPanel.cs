/*
 * Wires a close button and one handler per select button of the times panel. Each button's array
 * position is passed as a string in its EventData and parsed back to an int on click. Closing
 * removes the C_SelectTimesPanel control through the MVC manager.
 */
using UnityEngine;
using SimpleJSON;

public class M_SelectTimesPanel : ModelBase {
	
	public C_SelectTimesPanel Controler;
	public V_SelectTimesPanel Viewer;
	
	public void init()
	{
        for (int i = 0; i < Viewer.SelectBtns.Length; i++)
        {
            Viewer.SelectBtns[i].onClick.Add(new EventDelegate(this, "on_SelectBtns_click", new EventData(this, i.ToString())));
        }

        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
	}
	
	public void Destroy()
	{
		
	}
	
    public void setInfo(JSONNode jsonData)
    {

    }
	
	private void on_CloseBtn_click()
	{
		_root.MVCManagerInc.del_control("C_SelectTimesPanel");
	}
    
    private void on_SelectBtns_click(EventData e)
    {
        int index = int.Parse(e.Name);
    }
}
