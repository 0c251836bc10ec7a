/*
 * Creates the M_FriendPvPLost model and the V_FriendPvPLost view. Each model link is set to its
 * controller and its view. init is called only after both links are set, and Destroy tears down
 * the model before the base class.
 */
using UnityEngine;

public class C_FriendPvPLost : ControlBase
{
    public V_FriendPvPLost Viewer;
    public M_FriendPvPLost Modeler;

    public override void Build()
    {
        name = "FriendPvPLost";

        BuildModel(typeof (M_FriendPvPLost));
        Modeler = ModelerGameObj.GetComponent(typeof (M_FriendPvPLost)) as M_FriendPvPLost;
        Modeler.Controler = this;

        BuildView("V_FriendPvPLost");
        Viewer = ViewerGameObj.GetComponent(typeof (V_FriendPvPLost)) as V_FriendPvPLost;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
