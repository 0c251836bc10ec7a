/*
 * Sets up one member row controller whose model object is parented under the given transform and
 * whose view is a GameObject supplied by the caller instead of built here.
 */
using UnityEngine;

public class C_GuildMemberItem : ControlBase {
	public M_GuildMemberItem Modeler;
	public V_GuildMemberItem Viewer;

	public void Build (GameObject view, Transform parent)
	{
        name = "C_GuildMemberItem";
        BuildModel(typeof(M_GuildMemberItem));
        ModelerGameObj.transform.parent = parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_GuildMemberItem)) as M_GuildMemberItem;
        Modeler.Controler = this;

        ViewerGameObj = view;
        Viewer = ViewerGameObj.GetComponent(typeof(V_GuildMemberItem)) as V_GuildMemberItem;
        Modeler.Viewer = Viewer;
        // init runs last so the model already holds both links.
        Modeler.init();
	}
    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
