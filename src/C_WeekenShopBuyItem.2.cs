/*
 * Wires one purchasable row of the weekend shop. The model object goes under the given parent
 * transform. The view is not built here: it is the row that the caller has already instantiated.
 * init runs once the model holds both its controller and its view, because it attaches handlers to
 * the view's buttons.
 */
using UnityEngine;
using SimpleJSON;

public class C_WeekenShopBuyItem : ControlBase {
  public V_WeekenShopBuyItem Viewer;
  public M_WeekenShopBuyItem Modeler;
  
  public void Build(GameObject _viewer, Transform _parent) {
    name = "WeekenShopBuyItem";
    GameObject modelObj = base.BuildModel(typeof(M_WeekenShopBuyItem));
    modelObj.transform.parent = _parent;
    
    Modeler = (ModelerGameObj.GetComponent(typeof(M_WeekenShopBuyItem)) as M_WeekenShopBuyItem);
    Modeler.Controler = this;
    
    ViewerGameObj = _viewer;
    Viewer = (ViewerGameObj.GetComponent(typeof(V_WeekenShopBuyItem)) as V_WeekenShopBuyItem);
    Modeler.Viewer = Viewer;
    
    Modeler.init();
  }
}
