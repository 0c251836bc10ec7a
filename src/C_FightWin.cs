/*
 * Builds the win screen's model, then its view, wiring each into the model before init starts it;
 * Destroy clears the model before the base teardown.
 */
using UnityEngine;

/// <summary>
/// Builds the battle win screen.
/// </summary>
public class C_FightWin : ControlBase
{
	public V_FightWin Viewer;
	public M_FightWin Modeler;
	
	public override void Build()
	{
		name = "FightWin";
		BuildModel(typeof(M_FightWin));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FightWin)) as M_FightWin;
		Modeler.Controler = this;
		BuildView("V_FightWin");
		Viewer = ViewerGameObj.GetComponent(typeof(V_FightWin)) as V_FightWin;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
