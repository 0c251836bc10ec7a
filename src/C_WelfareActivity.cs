/*
 * Builds the welfare activity panel. It adds the model, loads the view by name, links the three
 * parts, and then calls init. init registers the Php_38_11 handler and requests the activity text,
 * so the view must be linked first.
 */
using UnityEngine;
using SimpleJSON;

public class C_WelfareActivity : ControlBase {
  public V_WelfareActivity Viewer;
  public M_WelfareActivity Modeler;
  
  public override void Build() {
    name = "WelfareActivity";
    
    this.BuildModel(typeof(M_WelfareActivity));
    Modeler = (ModelerGameObj.GetComponent(typeof(M_WelfareActivity)) as M_WelfareActivity);
    Modeler.Controler = this;
    
    this.BuildView("V_WelfareActivity");
    Viewer = (ViewerGameObj.GetComponent(typeof(V_WelfareActivity)) as V_WelfareActivity);
    Modeler.Viewer = Viewer;
    
    Modeler.init();
  }
}
