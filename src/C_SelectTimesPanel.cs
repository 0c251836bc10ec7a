/*
 * Assembles the times panel in a fixed order: the model comes first so buildView can assign
 * Modeler.Viewer, then the view is loaded, then Modeler.init runs because it needs the view's
 * buttons.
 */
using UnityEngine;

public class C_SelectTimesPanel : ControlBase {

    public M_SelectTimesPanel Modeler;
    public V_SelectTimesPanel Viewer;
    
    public override void Build ()
	{
		name = "SelectTimesPanel";
		
		buildModel();
		buildView();
		
		Modeler.init();
		
	}
	
	private void buildModel()
	{

		BuildModel(typeof (M_SelectTimesPanel));
		Modeler = ModelerGameObj.GetComponent(typeof(M_SelectTimesPanel)) as M_SelectTimesPanel;
		Modeler.Controler = this;
	}
	
	
	private void buildView()
	{
		BuildView("V_SelectTimesPanel");
		Viewer = ViewerGameObj.GetComponent(typeof(V_SelectTimesPanel)) as V_SelectTimesPanel;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy()
	{
		// Model teardown runs before the base controller's Destroy.
		Modeler.Destroy();
		base.Destroy();
	}
}
