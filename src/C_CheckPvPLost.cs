/*
 * Creates the M_CheckPvPLost model and the V_CheckPvPLost view and links each to the other. It
 * calls init last, because init attaches click handlers to the Viewer and needs it set. Destroy
 * lets the model remove its event registration before base teardown.
 */
using UnityEngine;

public class C_CheckPvPLost : ControlBase
{
    public V_CheckPvPLost Viewer;
    public M_CheckPvPLost Modeler;

    public override void Build()
    {
        name = "CheckPvPLost";

        BuildModel(typeof (M_CheckPvPLost));
        Modeler = ModelerGameObj.GetComponent(typeof (M_CheckPvPLost)) as M_CheckPvPLost;
        Modeler.Controler = this;

        BuildView("V_CheckPvPLost");
        Viewer = ViewerGameObj.GetComponent(typeof (V_CheckPvPLost)) as V_CheckPvPLost;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
