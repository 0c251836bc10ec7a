/*
 * Controller for Challenge_mystery_Layer: Build creates the model, then the view, links the model
 * to this controller and to the view, and ends with Modeler.init.
 */
using UnityEngine;

public class C_Challenge_mystery_Layer : ControlBase {
	
	public M_Challenge_mystery_Layer Modeler;
	public V_Challenge_mystery_Layer Viewer;

	public override void Build ()
	{
		name = "Challenge_mystery_Layer";
		buildModel();
		buildView();
		// Runs after buildView because that step is what assigns Modeler.Viewer, which init may
		// need.
		Modeler.init();

	}
	
	private void buildModel()
	{
		BuildModel(typeof(M_Challenge_mystery_Layer));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Challenge_mystery_Layer)) as M_Challenge_mystery_Layer;
		Modeler.Controler = this;
	}
	
	private void buildView()
	{
		BuildView("V_Challenge_mystery_Layer");
		Viewer = ViewerGameObj.GetComponent(typeof(V_Challenge_mystery_Layer)) as V_Challenge_mystery_Layer;
		Modeler.Viewer = Viewer;
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
