/*
 * Turns a row that is already instantiated into a recharge item. The M_RechargeItem model object
 * is created and parented under _parent, and the caller's _viewer is used as the view instead of a
 * built one.
 */
using UnityEngine;

public class C_RechargeItem : ControlBase
{
	public V_RechargeItem Viewer;
	public M_RechargeItem Modeler;
	public C_RechargeItem()
	{
	}
	public void Build(GameObject _viewer, Transform _parent)
	{
		this.name = "RechargeItem";
		GameObject go = this.BuildModel(typeof(M_RechargeItem));
		go.transform.parent = _parent;
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_RechargeItem))) as M_RechargeItem;
		this.Modeler.Controler = this;
		this.ViewerGameObj = _viewer;
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_RechargeItem))) as V_RechargeItem;
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}
}
