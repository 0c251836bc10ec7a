/*
 * Builds a purchase-entry controller on an existing view object carrying V_BuyProp. Its new model
 * object sits under _parent, and init runs once the links are set.
 */
using UnityEngine;

public class C_BuyProp : ControlBase
{
	public C_BuyProp()
	{
	}

	public void Build(GameObject _viewer, Transform _parent)
	{
		this.name = "BuyProp";
		GameObject gameObject = base.BuildModel(typeof(M_BuyProp));
		gameObject.transform.parent = _parent;
		this.Modeler = (base.ModelerGameObj.GetComponent(typeof(M_BuyProp)) as M_BuyProp);
		this.Modeler.Controler = this;
		this.ViewerGameObj = _viewer;
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_BuyProp)) as V_BuyProp);
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}

	public V_BuyProp Viewer;

	public M_BuyProp Modeler;
}
