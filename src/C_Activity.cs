/*
 * Builds the activity model and its view as components, links the model to this controller and to
 * the view, then initializes the model. Teardown destroys the model before the base object.
 */
using UnityEngine;

/// <summary>
/// 活动控制器
/// </summary>
public class C_Activity : ControlBase
{
    public V_Activity Viewer;
    public M_Activity Modeler;
    public C_Activity()
        : base()
    { 
       
    }
    public override void Build()
    {
        name = "Activity";
        GameObject model = BuildModel(typeof(M_Activity));
        Modeler = ModelerGameObj.GetComponent(typeof(M_Activity)) as M_Activity;
        Modeler.Controler = this;
        BuildView("V_Activity");
        Viewer = ViewerGameObj.GetComponent(typeof(V_Activity)) as V_Activity;
        Modeler.Viewer = Viewer;

        // Called last, once the model already holds both its controller and its view.
        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
