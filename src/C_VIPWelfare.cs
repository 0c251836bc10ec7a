/*
 * Builds the VIP welfare model and view and links them, then calls the model's init only after
 * both exist; Destroy tears the model down before the base teardown.
 */
using UnityEngine;
using SimpleJSON;

public class C_VIPWelfare : ControlBase
{
    public V_VIPWelfare Viewer;
    public M_VIPWelfare Modeler;
    public C_VIPWelfare()
    {

    }
    
    public override void Build()
    {
        name = "VIPWelfare";
        BuildModel(typeof(M_VIPWelfare));  
        Modeler = ModelerGameObj.GetComponent(typeof(M_VIPWelfare)) as M_VIPWelfare;
        Modeler.Controler = this;
        
        BuildView("V_VIPWelfare");
        Viewer = ViewerGameObj.GetComponent(typeof(V_VIPWelfare)) as V_VIPWelfare;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }
    
    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
