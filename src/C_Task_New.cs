/*
 * Builds the new-task window in the same order as the other controllers: model, then view, then
 * init once both references are set. Destroy releases the model before the base teardown.
 */
using UnityEngine;

public class C_Task_New : ControlBase {

	public M_Task_New Modeler;
	public V_Task_New Viewer;

	public override void Build()
	{
		name = "Task_New";
		buildModel();
		buildView();
		Modeler.init ();
	}

	private void buildModel()
	{
		BuildModel (typeof(M_Task_New));

		Modeler = ModelerGameObj.GetComponent (typeof(M_Task_New)) as M_Task_New;
		Modeler.Controler = this;
	}

	private void buildView()
	{
		BuildView ("V_Task_New");
		Viewer = ViewerGameObj.GetComponent (typeof(V_Task_New)) as V_Task_New;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
