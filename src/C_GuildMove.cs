/*
 * Builds the guild move screen by pairing its model and view and calling init once the model holds
 * both; Destroy runs model cleanup first.
 */
using UnityEngine;

public class C_GuildMove : ControlBase {
	public V_GuildMove Viewer;
	public M_GuildMove Modeler;

	public override void Build ()
	{
		name = "GuildMove";
		BuildModel(typeof(M_GuildMove));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GuildMove)) as M_GuildMove;
		Modeler.Controler = this;

		BuildView("V_GuildMove");
		Viewer = ViewerGameObj.GetComponent(typeof(V_GuildMove)) as V_GuildMove;
		Modeler.Viewer = Viewer;
        Modeler.init();
	}

	public override void Destroy ()
	{
		Modeler.Destroy();
		base.Destroy ();
	}
}
