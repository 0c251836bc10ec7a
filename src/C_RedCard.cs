/*
 * Builds the RedCard screen by creating its model, then its view, and calls init last; Destroy
 * releases the model before the base control.
 */
using UnityEngine;

public class C_RedCard : ControlBase 
{
	public M_RedCard		Modeler;
	public V_RedCard 		Viewer;
	
	public C_RedCard() 
	{ 
	}
	
	public override void Build()
	{
		this.name 			= "RedCard";
		
		this.buildModel();
		// The model must exist first, because buildView stores the new view on Modeler.
		this.buildView();		

		this.Modeler.init();
	}
	
	private void buildModel()
	{
		this.BuildModel(typeof(M_RedCard));
		this.Modeler = (this.ModelerGameObj.GetComponent(typeof(M_RedCard))) as M_RedCard;
		this.Modeler.Controler = this;
	}
	
	private void buildView()
	{
		this.BuildView("V_RedCard");
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_RedCard))) as V_RedCard;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy()
	{
		this.Modeler.Destroy();
		base.Destroy();
	}
}
