using UnityEngine;

/// <summary>
/// Builds the PvP lose screen; FightParseState_show keeps it in MVCManager and shows it again.
/// </summary>
public class C_PvpLose : ControlBase
{
	public V_PvpLose Viewer;
	public M_PvpLose Modeler;
	
	public override void Build()
	{
		name = "PvpLose";
		BuildModel(typeof(M_PvpLose));
		Modeler = ModelerGameObj.GetComponent(typeof(M_PvpLose)) as M_PvpLose;
		Modeler.Controler = this;
		BuildView("V_PvpLose");
		Viewer = ViewerGameObj.GetComponent(typeof(V_PvpLose)) as V_PvpLose;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
