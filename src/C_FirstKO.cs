/*
 * Creates the FirstKO model and its V_FirstKO view, links the controller and view to the model and
 * then calls init; Destroy releases the model before the base controller.
 */
using UnityEngine;

public class C_FirstKO : ControlBase
{
	public M_FirstKO Modeler;
	public V_FirstKO Viewer;
	
	public override void Build()
	{
		name = "FirstKO";
		
		buildModel();
		buildView();
		Modeler.init();
	}
	
	private void buildModel()
	{
		BuildModel(typeof(M_FirstKO));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FirstKO)) as M_FirstKO;
		Modeler.Controler = this;
	}
	
	private void buildView()
	{
		BuildView("V_FirstKO");
		Viewer = ViewerGameObj.GetComponent(typeof(V_FirstKO)) as V_FirstKO;
		Modeler.Viewer = Viewer;
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
