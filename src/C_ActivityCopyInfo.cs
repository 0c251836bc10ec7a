/*
 * Creates the activity copy info model and its V_ActivityCopyInfo view, hooks the controller and
 * view onto the model and then starts it; Destroy tears down the model before the base controller.
 */
using UnityEngine;

public class C_ActivityCopyInfo : ControlBase
{
	public M_ActivityCopyInfo Modeler;
	public V_ActivityCopyInfo Viewer;
	
	public override void Build()
	{
		this.name = "ActivityCopyInfo";
		buildModel();
		buildView();
		// init runs last, after buildView has set Modeler.Viewer, so the model already holds both
		// its controller and its view.
		Modeler.init();
	}

	private void buildModel()
	{
		BuildModel(typeof(M_ActivityCopyInfo));
		Modeler = ModelerGameObj.GetComponent(typeof(M_ActivityCopyInfo)) as M_ActivityCopyInfo;
		Modeler.Controler = this;
	}
	
	private void buildView()
	{
		BuildView("V_ActivityCopyInfo");
		Viewer = ViewerGameObj.GetComponent(typeof(V_ActivityCopyInfo)) as V_ActivityCopyInfo;
		Modeler.Viewer = Viewer;
	}	
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
