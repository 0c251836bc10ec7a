/*
 * Builds the MonthGift controller by creating its model and view and linking the model to this
 * controller and the view; it calls init only once both links are set, and Destroy tears down the
 * model before the base.
 */
using UnityEngine;


public class C_MonthGift : ControlBase {
	public V_MonthGift Viewer;
	public M_MonthGift Modeler;
	public override void Build(){
		name="MonthGift";
		BuildModel(typeof(M_MonthGift));
		Modeler = (M_MonthGift)ModelerGameObj.GetComponent(typeof(M_MonthGift));
		Modeler.Controler = this;
		BuildView("V_MonthGift");
		Viewer=(V_MonthGift)ViewerGameObj.GetComponent(typeof(V_MonthGift));
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
	
	public override void Destroy(){ 
		Modeler.Destroy();
		base.Destroy();
	}
}
