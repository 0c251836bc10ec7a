/*
 * Builds the RedCard_Select screen in a fixed order: the model first, then the view, and init only
 * after the model holds its view.
 */
using UnityEngine;

public class C_RedCard_Select : ControlBase 
{
	public M_RedCard_Select		Modeler;
	public V_RedCard_Select 	Viewer;
	
	public C_RedCard_Select() 
	{ 
	}
	
	public override void Build()
	{
		this.name 			= "RedCard_Select";
		
		this.buildModel();
		// buildView assigns Modeler.Viewer, so it would fail if buildModel had not run first.
		this.buildView();		

		this.Modeler.init();
	}
	
	private void buildModel()
	{
		this.BuildModel(typeof(M_RedCard_Select));
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_RedCard_Select))) as M_RedCard_Select;
		this.Modeler.Controler = this;
	}
	
	private void buildView()
	{
		this.BuildView("V_RedCard_Select");
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_RedCard_Select))) as V_RedCard_Select;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy()
	{
		// Tears down the model before the base control.
		this.Modeler.Destroy();
		base.Destroy();
	}
}
