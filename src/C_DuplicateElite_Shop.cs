/*
 * Creates the elite shop model and its V_DuplicateElite_Shop view, hooks the controller and view
 * onto the model, then calls init; Destroy releases the model before the base controller.
 */
using UnityEngine;

public class C_DuplicateElite_Shop : ControlBase
{
	public M_DuplicateElite_Shop Modeler;
	public V_DuplicateElite_Shop Viewer;
	
	public override void Build()
	{
		name = "DuplicateElite_Shop";
		
		buildModel();
		buildView();
		// Called after buildView, so Modeler.Viewer is already set when init runs.
		Modeler.init();
	}
	
	private void buildModel()
	{
		BuildModel(typeof(M_DuplicateElite_Shop));
		Modeler = ModelerGameObj.GetComponent(typeof(M_DuplicateElite_Shop)) as M_DuplicateElite_Shop;
		Modeler.Controler = this;
	}
	
	private void buildView()
	{
		BuildView("V_DuplicateElite_Shop");
		Viewer = ViewerGameObj.GetComponent(typeof(V_DuplicateElite_Shop)) as V_DuplicateElite_Shop;
		Modeler.Viewer = Viewer;
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
