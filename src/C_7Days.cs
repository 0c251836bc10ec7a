/*
 * Two controllers build a model and a view component and link them. Build sets the controller's
 * name, creates the model and gives it a reference back to the controller, then creates the view
 * by name and passes it to the model. Only after that does it call init. Destroy cleans up the
 * model before the base cleanup runs.
 */
using UnityEngine;

public class C_7Days:ControlBase {
	
	public M_7Days Modeler = null;
	public V_7Days Viewer = null;
			
	public C_7Days()
	{
		
	}
	
	override public void Build()
	{
		name = "SeventDays";
		buildModel();
		buildView();
		
		// init runs last, so by then the model already holds both Controler and Viewer.
		Modeler.init();
	}
	
	private void buildModel()
	{
		BuildModel(typeof(M_7Days));
		Modeler = (ModelerGameObj.GetComponent(typeof(M_7Days)) as M_7Days);
		Modeler.Controler = this;
	}
	
	private void buildView()
	{
		BuildView("V_7Days");
		Viewer = (ViewerGameObj.GetComponent(typeof(V_7Days)) as V_7Days);
		Modeler.Viewer = Viewer;
	}
		
	override public void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
	
}

public class C_7daybuy:ControlBase{
	
	public M_7daybuy Modeler = null;
	public V_7daybuy Viewer = null;
			
	public C_7daybuy()
	{
		
	}
	
	override public void Build()
	{
		name = "7daybuy";
		buildModel();
		buildView();		
		Modeler.init();
	}
	
	private void buildModel()
	{
		BuildModel(typeof(M_7daybuy));
		Modeler = (ModelerGameObj.GetComponent(typeof(M_7daybuy)) as M_7daybuy);
		Modeler.Controler = this;
	}
	
	private void buildView()
	{
		BuildView("V_7daybuy");
		Viewer = (ViewerGameObj.GetComponent(typeof(V_7daybuy)) as V_7daybuy);
		Modeler.Viewer = Viewer;
	}
		
	override public void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
	
}
