/*
 * Controller for one WeekenShop buy entry. It wraps a view object supplied by the caller, puts the
 * new model object under _parent, links model and view, and then initializes the model.
 */
using UnityEngine;

public class C_WeekenShopBuyItem : ControlBase
{
	public V_WeekenShopBuyItem Viewer;
	public M_WeekenShopBuyItem Modeler;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "WeekenShopBuyItem";
		GameObject modelerGO = BuildModel(typeof(M_WeekenShopBuyItem));
		modelerGO.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_WeekenShopBuyItem)) as M_WeekenShopBuyItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent( typeof(V_WeekenShopBuyItem) ) as V_WeekenShopBuyItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
}
