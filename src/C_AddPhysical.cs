/*
 * Builds the AddPhysical screen by creating its model object and loading the V_AddPhysical view,
 * then links model, view and this controller before calling init.
 */
using UnityEngine;

public class C_AddPhysical : ControlBase
{
	public C_AddPhysical()
	{
	}

	public override void Build()
	{
		this.name = "AddPhysical";
		base.BuildModel(typeof(M_AddPhysical));
		this.Modeler = (base.ModelerGameObj.GetComponent(typeof(M_AddPhysical)) as M_AddPhysical);
		this.Modeler.Controler = this;
		base.BuildView("V_AddPhysical");
		this.Viewer = (base.ViewerGameObj.GetComponent(typeof(V_AddPhysical)) as V_AddPhysical);
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}

	/// <summary>
	/// The model drops its event subscription first, and only then does the base teardown run.
	/// </summary>
	public override void Destroy()
	{
		this.Modeler.Destroy();
		base.Destroy();
	}

	public V_AddPhysical Viewer;

	public M_AddPhysical Modeler;
}
