/*
 * Builds the bag screen model, then its view, links them and calls init. show does nothing until
 * the view exists; after that it reactivates the view and calls the model's Show.
 */
using UnityEngine;

public class C_Bag : ControlBase
{
	public V_Bag			Viewer;
	public M_Bag			Modeler;
	
	public override void Build()
	{
		name = "C_Bag";
		this.BuildModel(typeof(M_Bag));
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_Bag)) as M_Bag;
		this.Modeler.Controler = this;
		
		this.BuildView("V_Bag");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_Bag)) as V_Bag;
		this.Modeler.Viewer = this.Viewer;
		
		Modeler.init ();
	}

	public override void show ()
	{
		if(this.ViewerGameObj!=null)
		{
			this.ViewerGameObj.SetActive(true);
			Modeler.Show();
		}
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		
		base.Destroy();
	}
}
