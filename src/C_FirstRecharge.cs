/*
 * Sets up the first recharge screen: model object, its back-link to this controller, then the
 * view, which the model receives before init runs.
 */
using UnityEngine;

/// <summary>
/// Controller for the first recharge screen.
/// </summary>
public class C_FirstRecharge : ControlBase {
	public V_FirstRecharge Viewer;
	public M_FirstRecharge Modeler;

	public override void Build()
	{
		name = "FirstRecharge";
		BuildModel(typeof(M_FirstRecharge));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FirstRecharge)) as M_FirstRecharge;
		Modeler.Controler = this;
		BuildView("V_FirstRecharge");
		Viewer = ViewerGameObj.GetComponent(typeof(V_FirstRecharge)) as V_FirstRecharge;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		// Model teardown precedes the base class teardown.
		Modeler.Destroy();
		base.Destroy();
	}
}
