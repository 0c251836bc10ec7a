/*
 * Builds the guild skill screen; view creation sits in show_view, which Build calls before init so
 * the model already has its Viewer, and GuildSkillItem finds the model under the C_GuildSkill
 * name.
 */
using UnityEngine;

public class C_GuildSkill : ControlBase {
	public V_GuildSkill Viewer;
	public M_GuildSkill Modeler;

	public override void Build ()
	{
        name = "GuildSkill";
        BuildModel(typeof(M_GuildSkill));
        Modeler = ModelerGameObj.GetComponent(typeof(M_GuildSkill)) as M_GuildSkill;
        Modeler.Controler = this;

        show_view();
        Modeler.init();
	}

	public void show_view ()
	{
        BuildView("V_GuildSkill");
        Viewer = ViewerGameObj.GetComponent(typeof(V_GuildSkill)) as V_GuildSkill;
        Modeler.Viewer = Viewer;
	}

	public override void Destroy ()
	{
		Modeler.Destroy();
		base.Destroy ();
	}
}
