/*
 * Creates the settlement model, links it back to this controller, loads the settlement view and
 * gives it to the model, and calls init only after both links exist.
 */
using UnityEngine;

public class C_TreasureRobSettlement :ControlBase  {

	public V_TreasureRobSettlement Viewer;
	public M_TreasureRobSettlement Modeler;

	public C_TreasureRobSettlement():base()
	{
	}

	public override void Build()
	{
		name = "TreasureRobSettlement";
		BuildModel(typeof(M_TreasureRobSettlement));
		Modeler = ModelerGameObj.GetComponent (typeof(M_TreasureRobSettlement)) as M_TreasureRobSettlement;
		Modeler.Controler = this;

		BuildView("V_TreasureRobSettlement");
		Viewer = ViewerGameObj.GetComponent (typeof(V_TreasureRobSettlement)) as V_TreasureRobSettlement;
		Modeler.Viewer = Viewer;

		Modeler.init ();
	}
}
