/*
 * Wires one activity button in the hub's strip. The model goes under the given parent and the view
 * is a row the hub has already instantiated. Unlike the shop rows, init is not called here:
 * M_WonderfulActivity calls Modeler.init itself, passing the row's data, the icon table and the
 * position.
 */
using UnityEngine;
using SimpleJSON;

public class C_WonderfulActivityItem : ControlBase {
  public V_WonderfulActivityItem Viewer;
  public M_WonderfulActivityItem Modeler;
  
  public void Build(GameObject _viewer, Transform _parent) {
    name = "WonderfulActivityItem";
    GameObject modelObj = base.BuildModel(typeof(M_WonderfulActivityItem));
    modelObj.transform.parent = _parent;
    
    Modeler = (ModelerGameObj.GetComponent(typeof(M_WonderfulActivityItem)) as M_WonderfulActivityItem);
    Modeler.Controler = this;
    
    ViewerGameObj = _viewer;
    Viewer = (ViewerGameObj.GetComponent(typeof(V_WonderfulActivityItem)) as V_WonderfulActivityItem);
    Modeler.Viewer = Viewer;
  }
}
