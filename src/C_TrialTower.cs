/*
 * Builds the trial tower model, then its view, passing both this controller and the view to the
 * model before init; Destroy releases the model ahead of the base.
 */
using UnityEngine;

/// <summary>
/// Controller for the trial tower screen.
/// </summary>
public class C_TrialTower : ControlBase {
	public V_TrialTower Viewer;
	public M_TrialTower Modeler;

	public override void Build()
	{
		name = "TrialTower";
		BuildModel(typeof(M_TrialTower));
		Modeler = ModelerGameObj.GetComponent(typeof(M_TrialTower)) as M_TrialTower;
		Modeler.Controler = this;
		BuildView("V_TrialTower");
		Viewer = ViewerGameObj.GetComponent(typeof(V_TrialTower)) as V_TrialTower;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
