/*
 * Builds the guild visit screen in a fixed order: create the model, point it at this controller,
 * build the view, give it to the model, and only then call init.
 */
using UnityEngine;

public class C_GuildVisitsGuangong : ControlBase {
    public M_GuildVisitsGuangong Modeler;
    public V_GuildVisitsGuangong Viewer;

    public override void Build()
    {
        name = "C_GuildVisitsGuangong";
        BuildModel(typeof(M_GuildVisitsGuangong));
        Modeler = ModelerGameObj.GetComponent<M_GuildVisitsGuangong>();
        Modeler.Controler = this;

        BuildView("V_GuildVisitsGuangong");
        Viewer = ViewerGameObj.GetComponent<V_GuildVisitsGuangong>();
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
