/*
 * Builds a purchase-dialog model under a given parent but adopts an existing view object from the
 * caller instead of creating one; the model gets its controller and view links before init binds
 * its buttons.
 */
using UnityEngine;

public class C_LimitShopBuyProp : ControlBase
{
	public V_LimitShopBuyProp Viewer;
	public M_LimitShopBuyProp Modeler;

	public C_LimitShopBuyProp ()
	{
	}

	public void Build (GameObject _viewer, Transform _parent)
	{
		name = "LimitShopBuyProp";
		GameObject thisGo = BuildModel (typeof(M_LimitShopBuyProp));
		thisGo.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_LimitShopBuyProp)) as M_LimitShopBuyProp;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_LimitShopBuyProp)) as V_LimitShopBuyProp;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
}
