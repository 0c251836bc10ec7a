/*
 * Links a model placed under _parent to a caller-owned fight entry view. Unlike the other builders
 * here, Build stops after wiring and never calls Modeler.init.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildFightItem : ControlBase
{

	public V_GuildFightItem Viewer;
	public M_GuildFightItem Modeler;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		//创建模块
		name = "C_GuildFightItem";
		BuildModel(typeof(M_GuildFightItem));
		ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent ( typeof( M_GuildFightItem ) ) as M_GuildFightItem;
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent ( typeof( V_GuildFightItem ) ) as V_GuildFightItem;
		Modeler.Viewer = Viewer;
	}

	/// <summary>
	/// Only the view's game object is toggled; the model object stays active either way.
	/// </summary>
	public void setViewActive(bool show){
		Viewer.gameObject.SetActive(show);
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
