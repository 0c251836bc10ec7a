/*
 * Sets up the refine-choice model and view in that order, wiring the controller and view into the
 * model before init; Destroy ends the model first.
 */
using UnityEngine;

public class C_RefineChoose : ControlBase
{
	public V_RefineChoose Viewer;
	public M_RefineChoose Modeler;

	public override void Build()
	{
		name = "RefineChoose";
		BuildModel(typeof(M_RefineChoose));
		Modeler = ModelerGameObj.GetComponent(typeof(M_RefineChoose)) as M_RefineChoose;
		Modeler.Controler = this;
		BuildView("V_RefineChoose");
		Viewer = ViewerGameObj.GetComponent(typeof(V_RefineChoose)) as V_RefineChoose;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
