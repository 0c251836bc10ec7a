/*
 * Builds the gift model and view together and links them both ways. init runs only after both
 * Modeler.Viewer and Modeler.Controler are set. Destroy tears down the model before the base
 * control.
 */
using UnityEngine;

public class C_RechargeGift : ControlBase {
	
	public V_RechargeGift Viewer;
	public M_RechargeGift Modeler;
	
	public override void Build()
	{
		name = "RechargeGift";
		
		
		BuildModel(typeof(M_RechargeGift));
		
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_RechargeGift)) as M_RechargeGift;
		Modeler.Controler = this;
		
		BuildView("V_RechargeGift");
		
		Viewer = ViewerGameObj.GetComponent(typeof(V_RechargeGift)) as V_RechargeGift;	
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
		
	}

	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
