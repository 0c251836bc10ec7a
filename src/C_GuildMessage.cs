/*
 * Creates the guild message screen's model and view, links them through the model and then starts
 * the model with init; Destroy cleans up the model before the base teardown.
 */
using UnityEngine;

public class C_GuildMessage : ControlBase {
    public M_GuildMessage Modeler;
    public V_GuildMessage Viewer;

    public override void Build()
    {
        name = "C_GuildMessage";
        BuildModel(typeof(M_GuildMessage));
        Modeler = ModelerGameObj.GetComponent(typeof(M_GuildMessage)) as M_GuildMessage;
        Modeler.Controler = this;

        BuildView("V_GuildMessage");
        Viewer = ViewerGameObj.GetComponent(typeof(V_GuildMessage)) as V_GuildMessage;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
