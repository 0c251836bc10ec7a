/*
 * Builds the hero training screen by creating the model and view, linking them, and then running
 * the model's init, which needs both in place.
 */
using UnityEngine;

public class C_HeroPeiYang : ControlBase
{
	public	M_HeroPeiYang	Modeler;
	public	V_HeroPeiYang	Viewer;

	public override void Build()
	{
		this.name = "HeroPeiYang";
		// The model is built first because buildView stores the viewer into Modeler, so Modeler
		// must already be set.
		this.buildModel();
		this.buildView();
		Modeler.init();
	}
	
	private void buildModel()
	{
		this.BuildModel(typeof(M_HeroPeiYang));
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_HeroPeiYang)) as M_HeroPeiYang;
		this.Modeler.Controler = this;
	}
	
	private void buildView()
	{
		this.BuildView("V_HeroPeiYang");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_HeroPeiYang)) as V_HeroPeiYang;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy ()
	{
		this.Modeler.Destroy();
		base.Destroy();
	}
}
