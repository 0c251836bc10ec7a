/*
 * Creates the M_CheckPvPWin model and the V_CheckPvPWin view and links each to the other. It calls
 * init last, because init wires click handlers onto the Viewer. Destroy lets the model drop its
 * event registration before base teardown.
 */
using UnityEngine;

public class C_CheckPvPWin : ControlBase
{
    public V_CheckPvPWin Viewer;
    public M_CheckPvPWin Modeler;

    public override void Build()
    {
        name = "CheckPvPWin";

        BuildModel(typeof (M_CheckPvPWin));
        Modeler = ModelerGameObj.GetComponent(typeof (M_CheckPvPWin)) as M_CheckPvPWin;
        Modeler.Controler = this;

        BuildView("V_CheckPvPWin");
        Viewer = ViewerGameObj.GetComponent(typeof (V_CheckPvPWin)) as V_CheckPvPWin;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
