/*
 * Builds a shop-entry model under a given parent and adopts the caller's existing view object;
 * both links are set on the model before init, which attaches the buy button handler.
 */
using UnityEngine;

public class C_LimitShopItem : ControlBase
{
	public V_LimitShopItem Viewer;
	public M_LimitShopItem Modeler;
	
	public C_LimitShopItem ()
	{
	}
	
	public void Build (GameObject _viewer, Transform _parent)
	{
		name = "LimitShopItem";
		GameObject thisGo = BuildModel (typeof(M_LimitShopItem));
		thisGo.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_LimitShopItem)) as M_LimitShopItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_LimitShopItem)) as V_LimitShopItem;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
}
