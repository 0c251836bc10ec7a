/*
 * Wraps a caller-supplied view for one creation entry with a new model and initialises it. There
 * is no Destroy override, so teardown is left to ControlBase.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildCreateItem : ControlBase
{
	public V_GuildCreateItem Viewer;
	public M_GuildCreateItem Modeler;
	
	public void Build(GameObject _viewer , Transform _parent)
	{
		//创建模块
		name = "GuildCreateItem";
		// The object BuildModel returns is the one moved under _parent.
		GameObject ModelerObj = BuildModel(typeof(M_GuildCreateItem));
		ModelerObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent ( typeof( M_GuildCreateItem ) ) as M_GuildCreateItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent ( typeof( V_GuildCreateItem ) ) as V_GuildCreateItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
}
