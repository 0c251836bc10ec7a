/*
 * Creates the treasure strength model and view in that order and gives the model both links before
 * calling init. Destroy tears down the model before the base.
 */
using UnityEngine;

public class C_TreasureStrength : ControlBase 
{
	public V_TreasureStrength			Viewer;
	public M_TreasureStrength			Modeler;
	
	public override void Build()
	{
		name = "C_TreasureStrength";
		this.BuildModel(typeof(M_TreasureStrength));
		this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_TreasureStrength)) as M_TreasureStrength;
		this.Modeler.Controler = this;
		
		this.BuildView("V_TreasureStrength");
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_TreasureStrength)) as V_TreasureStrength;
		this.Modeler.Viewer = this.Viewer;

		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		
		base.Destroy();
	}
}
