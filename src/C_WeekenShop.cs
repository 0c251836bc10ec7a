/*
 * Controller for the WeekenShop screen. It builds the model, builds the view from its prefab name,
 * links both ways, and then runs init once the Viewer is set.
 */
using UnityEngine;

public class C_WeekenShop : ControlBase
{
	public V_WeekenShop Viewer;
	public M_WeekenShop Modeler;
	
	public override void Build()
	{
		name = "WeekenShop";
		
		BuildModel(typeof(M_WeekenShop));
		Modeler = ModelerGameObj.GetComponent(typeof(M_WeekenShop)) as M_WeekenShop;
		Modeler.Controler = this;
		
		BuildView("V_WeekenShop");
		Viewer = ViewerGameObj.GetComponent( typeof(V_WeekenShop) ) as V_WeekenShop;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
}
