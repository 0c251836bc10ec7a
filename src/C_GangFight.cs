using UnityEngine;

/// <summary>
/// Controller for the guild war screen (MVCConfig GangFight); the same build order as C_Menu.
/// </summary>
public class C_GangFight : ControlBase {
	public V_GangFight Viewer;
	public M_GangFight Modeler;

	public override void Build()
	{
		name = "GangFight";
		BuildModel(typeof(M_GangFight));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GangFight)) as M_GangFight;
		Modeler.Controler = this;
		BuildView("V_GangFight");
		Viewer = ViewerGameObj.GetComponent(typeof(V_GangFight)) as V_GangFight;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
