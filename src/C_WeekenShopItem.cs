/*
 * Controller for one WeekenShop item. The caller supplies an existing view object, the model
 * object is parented under _parent, and the model is initialized only after both are linked.
 */
using UnityEngine;

public class C_WeekenShopItem : ControlBase
{
	public V_WeekenShopItem Viewer;
	public M_WeekenShopItem Modeler;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "WeekenShopItem";
		GameObject modelerGO = BuildModel(typeof(M_WeekenShopItem));
		modelerGO.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_WeekenShopItem)) as M_WeekenShopItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent( typeof(V_WeekenShopItem) ) as V_WeekenShopItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
}
