/*
 * Builds the JuBaoPen popup by creating its model and view, linking them to each other, and then
 * initializing the model.
 */
using UnityEngine;

public class C_JuBaoPen_Pop : ControlBase
{
	public	M_JuBaoPen_Pop	Modeler;
	public	V_JuBaoPen_Pop	Viewer;
	
	public override void Build()
	{
		this.name = "JuBaoPen_Pop";
		// buildModel must run first, because buildView stores the viewer into the Modeler it sets.
		this.buildModel();
		this.buildView();
		Modeler.init();
	}
	
	private void buildModel()
	{
		this.BuildModel(typeof(M_JuBaoPen_Pop));
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_JuBaoPen_Pop)) as M_JuBaoPen_Pop;
		this.Modeler.Controler = this;
	}
	
	private void buildView()
	{
		this.BuildView("V_JuBaoPen_Pop");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_JuBaoPen_Pop)) as V_JuBaoPen_Pop;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy ()
	{
		this.Modeler.Destroy();
		base.Destroy();
	}
}
