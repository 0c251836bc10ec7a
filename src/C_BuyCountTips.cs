/*
 * Builds the buy-count tips model, attaches the "V_BuyCountTips" view to it, then initialises the
 * model.
 */
using UnityEngine;
public class C_BuyCountTips : ControlBase {
	public V_BuyCountTips Viewer;
	public M_BuyCountTips Modeler;
	
	public C_BuyCountTips()
	{
	}
	public override void Build()
	{
		name = "BuyCountTips";
		BuildModel(typeof(M_BuyCountTips));
		Modeler = ModelerGameObj.GetComponent(typeof(M_BuyCountTips)) as M_BuyCountTips;
		Modeler.Controler = this;
		BuildView( "V_BuyCountTips" );
		Viewer = ViewerGameObj.GetComponent(typeof(V_BuyCountTips)) as V_BuyCountTips;
		Modeler.Viewer = Viewer;
		// init runs last, after both Controler and Viewer have been set on the model.
		Modeler.init();
	}
}
