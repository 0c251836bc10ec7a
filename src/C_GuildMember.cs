/*
 * Builds the guild member screen: creates the model, points it back at this controller, builds the
 * view and hands it to the model, then calls init once both links exist.
 */
using UnityEngine;

public class C_GuildMember : ControlBase {
	public M_GuildMember Modeler;
	public V_GuildMember Viewer;

	public override void Build ()
	{
		name = "C_GuildMember";
		BuildModel(typeof(M_GuildMember));
		Modeler =  ModelerGameObj.GetComponent(typeof(M_GuildMember)) as M_GuildMember;
		Modeler.Controler = this;
		
		BuildView("V_GuildMember");
		Viewer = ViewerGameObj.GetComponent(typeof(V_GuildMember)) as V_GuildMember;
		Modeler.Viewer = Viewer;
        Modeler.init();
	}

	public override void Destroy ()
	{
		Modeler.Destroy();
		base.Destroy ();
	}
}
