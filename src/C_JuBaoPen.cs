/*
 * Builds the JuBaoPen screen by creating its model and view, linking them, and then calling the
 * model's init, which sends the first request.
 */
using UnityEngine;

public class C_JuBaoPen : ControlBase
{
	public	M_JuBaoPen	Modeler;
	public	V_JuBaoPen	Viewer;
	
	public override void Build()
	{
		this.name = "JuBaoPen";
		// The order matters: buildView writes into Modeler, which buildModel sets.
		this.buildModel();
		this.buildView();
		Modeler.init();
	}
	
	private void buildModel()
	{
		this.BuildModel(typeof(M_JuBaoPen));
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_JuBaoPen)) as M_JuBaoPen;
		this.Modeler.Controler = this;
	}
	
	private void buildView()
	{
		this.BuildView("V_JuBaoPen");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_JuBaoPen)) as V_JuBaoPen;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy ()
	{
		this.Modeler.Destroy();
		base.Destroy();
	}
}
