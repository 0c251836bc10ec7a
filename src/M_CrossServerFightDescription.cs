/*
 * Model for the cross-server fight description panel: init wires the view's close button, and
 * clicking it removes this panel's controller through the MVC manager.
 */
using UnityEngine;

public class M_CrossServerFightDescription : ModelBase
{
    public V_CrossServerFightDescription Viewer;
    public C_CrossServerFightDescription Controler;
	public M_CrossServerFightDescription():base()
	{
	}

    public void init()
    {
        Viewer.closeBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
    }

    public void on_CloseBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_CrossServerFightDescription");
    }

    public void Destroy()
    {
    }
}
