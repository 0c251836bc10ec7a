/*
 * Builds the RedCard_Camp screen in a fixed order: the model first, then the view, and init only
 * after Modeler.Viewer has been set.
 */
using UnityEngine;

public class C_RedCard_Camp : ControlBase 
{
	public M_RedCard_Camp		Modeler;
	public V_RedCard_Camp 		Viewer;
	
	public C_RedCard_Camp() 
	{ 
	}
	
	public override void Build()
	{
		this.name 			= "RedCard_Camp";
		
		this.buildModel();
		// buildView writes into Modeler, so buildModel has to run before it.
		this.buildView();		

		this.Modeler.init();
	}
	
	private void buildModel()
	{
		this.BuildModel(typeof(M_RedCard_Camp));
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_RedCard_Camp))) as M_RedCard_Camp;
		this.Modeler.Controler = this;
	}
	
	private void buildView()
	{
		this.BuildView("V_RedCard_Camp");
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_RedCard_Camp))) as V_RedCard_Camp;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy()
	{
		// Releases the model's own resources before the base control is destroyed.
		this.Modeler.Destroy();
		base.Destroy();
	}
}
