/*
 * Wires one display-only item row of the weekend shop, used in the not-open list and in the
 * preview list. The model goes under the given parent, and the view is the instantiated row the
 * caller passes in. init comes last because it hooks the icon button on the view.
 */
using UnityEngine;
using SimpleJSON;

public class C_WeekenShopItem : ControlBase {
  public V_WeekenShopItem Viewer;
  public M_WeekenShopItem Modeler;
  
  public void Build(GameObject _viewer, Transform _parent) {
    name = "WeekenShopItem";
    GameObject modelObj = base.BuildModel(typeof(M_WeekenShopItem));
    modelObj.transform.parent = _parent;
    
    Modeler = (ModelerGameObj.GetComponent(typeof(M_WeekenShopItem)) as M_WeekenShopItem);
    Modeler.Controler = this;
    
    ViewerGameObj = _viewer;
    Viewer = (ViewerGameObj.GetComponent(typeof(V_WeekenShopItem)) as V_WeekenShopItem);
    Modeler.Viewer = Viewer;
    
    Modeler.init();
  }
}
