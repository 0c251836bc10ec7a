/*
 * Builds the weekend shop panel. It adds the M_WeekenShop model, loads the V_WeekenShop view by
 * name and links controller, model and view to each other. It calls init last, because init
 * registers button handlers on the view and sends the first request.
 */
using UnityEngine;
using SimpleJSON;

public class C_WeekenShop : ControlBase {
  public V_WeekenShop Viewer;
  public M_WeekenShop Modeler;
  
  public override void Build() {
    name = "WeekenShop";
    
    this.BuildModel(typeof(M_WeekenShop));
    Modeler = (ModelerGameObj.GetComponent(typeof(M_WeekenShop)) as M_WeekenShop);
    Modeler.Controler = this;
    
    this.BuildView("V_WeekenShop");
    Viewer = (ViewerGameObj.GetComponent(typeof(V_WeekenShop)) as V_WeekenShop);
    Modeler.Viewer = Viewer;
    
    Modeler.init();
  }
}
