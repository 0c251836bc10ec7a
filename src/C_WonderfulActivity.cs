/*
 * Builds the activity hub that lists the open activities and hosts one sub-panel at a time. Its
 * Destroy override removes the model's network listener before the base teardown runs, so later
 * replies are not delivered to a destroyed model.
 */
using UnityEngine;
using SimpleJSON;

public class C_WonderfulActivity : ControlBase {
  public V_WonderfulActivity Viewer;
  public M_WonderfulActivity Modeler;
  
  public override void Build() {
    name = "WonderfulActivity";
    
    BuildModel(typeof(M_WonderfulActivity));
    Modeler = (ModelerGameObj.GetComponent(typeof(M_WonderfulActivity)) as M_WonderfulActivity);
    Modeler.Controler = this;
    
    BuildView("V_WonderfulActivity");
    Viewer = (ViewerGameObj.GetComponent(typeof(V_WonderfulActivity)) as V_WonderfulActivity);
    Modeler.Viewer = Viewer;
    
    Modeler.init();
  }
  
  /// <summary>
  /// Modeler.Destroy goes first, while the model still exists, to unregister Php_38_1.
  /// </summary>
  public override void Destroy()
  {
    Modeler.Destroy();
    base.Destroy();
  }
}
