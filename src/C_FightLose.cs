/*
 * Creates the lose screen's model and view, cross-links them with this controller, then starts the
 * model; teardown runs the model's Destroy first.
 */
using UnityEngine;

/// <summary>
/// Builds the battle lose screen.
/// </summary>
public class C_FightLose : ControlBase
{
	public V_FightLose Viewer;
	public M_FightLose Modeler;
	
	public override void Build()
	{
		name = "FightLose";
		BuildModel(typeof(M_FightLose));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FightLose)) as M_FightLose;
		Modeler.Controler = this;
		BuildView("V_FightLose");
		Viewer = ViewerGameObj.GetComponent(typeof(V_FightLose)) as V_FightLose;
		Modeler.Viewer = Viewer;
		// Runs last, once Controler and Viewer are both assigned.
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
