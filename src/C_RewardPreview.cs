/*
 * Builds the reward preview screen by creating the model, then the view, wiring them together and
 * calling init; Destroy releases the model before the base.
 */
using UnityEngine;

public class C_RewardPreview : ControlBase
{
	public M_RewardPreview Modeler;
	public V_RewardPreview Viewer;
	
	public C_RewardPreview()
	{
		
	}
	
	public override void Build()
	{	
		name="RewardPreview";
		buildModel();
		buildView();
		// Runs last because init adds the close handler to Viewer, which buildView assigns.
		Modeler.init();
	}
	
	private void buildModel()
	{
		BuildModel(typeof(M_RewardPreview));
		Modeler=ModelerGameObj.GetComponent(typeof(M_RewardPreview)) as M_RewardPreview;
		Modeler.Controler=this;
	}
	
	private void buildView()
	{	
		BuildView("V_RewardPreview");
		Viewer=ViewerGameObj.GetComponent(typeof(V_RewardPreview)) as V_RewardPreview;
		Modeler.Viewer=Viewer;
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
