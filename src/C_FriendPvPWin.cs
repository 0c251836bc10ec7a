/*
 * Creates the M_FriendPvPWin model and the V_FriendPvPWin view. The model is given links to this
 * controller and to the view before its init runs. Destroy tears down the model before the base
 * class.
 */
using UnityEngine;

public class C_FriendPvPWin : ControlBase
{
    public V_FriendPvPWin Viewer;
    public M_FriendPvPWin Modeler;

    public override void Build()
    {
        name = "FriendPvPWin";

        BuildModel(typeof (M_FriendPvPWin));
        Modeler = ModelerGameObj.GetComponent(typeof (M_FriendPvPWin)) as M_FriendPvPWin;
        Modeler.Controler = this;

        BuildView("V_FriendPvPWin");
        Viewer = ViewerGameObj.GetComponent(typeof (V_FriendPvPWin)) as V_FriendPvPWin;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
