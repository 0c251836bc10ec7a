using UnityEngine;

/// <summary>
/// Builds the PvP win screen; FightParseState_show keeps it in MVCManager and shows it again.
/// </summary>
public class C_PvpWin : ControlBase
{
	public V_PvpWin Viewer;
	public M_PvpWin Modeler;
	
	public override void Build()
	{
		name = "PvpWin";
		BuildModel(typeof(M_PvpWin));
		Modeler = ModelerGameObj.GetComponent(typeof(M_PvpWin)) as M_PvpWin;
		Modeler.Controler = this;
		BuildView("V_PvpWin");
		Viewer = ViewerGameObj.GetComponent(typeof(V_PvpWin)) as V_PvpWin;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
