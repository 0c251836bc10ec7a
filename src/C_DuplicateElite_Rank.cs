/*
 * Creates the elite rank model and its V_DuplicateElite_Rank view, hooks the controller and view
 * onto the model, then calls init; Destroy releases the model before the base controller.
 */
using UnityEngine;

public class C_DuplicateElite_Rank : ControlBase
{
	public M_DuplicateElite_Rank Modeler;
	public V_DuplicateElite_Rank Viewer;
	
	public override void Build()
	{
		name = "DuplicateElite_Rank";

		buildModel();
		buildView();
		// Called after buildView, so Modeler.Viewer is already set when init runs.
		Modeler.init();
	}
	
	private void buildModel()
	{
		BuildModel(typeof(M_DuplicateElite_Rank));
		Modeler = ModelerGameObj.GetComponent(typeof(M_DuplicateElite_Rank)) as M_DuplicateElite_Rank;
		Modeler.Controler = this;
	}
	
	private void buildView()
	{
		BuildView("V_DuplicateElite_Rank");
		Viewer = ViewerGameObj.GetComponent(typeof(V_DuplicateElite_Rank)) as V_DuplicateElite_Rank;
		Modeler.Viewer = Viewer;
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
