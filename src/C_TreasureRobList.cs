/*
 * Builds the rob list model and view in that order, links the model to this controller and view,
 * then starts it; the constructor only chains to the base.
 */
using UnityEngine;

public class C_TreasureRobList :ControlBase  {

	public V_TreasureRobList Viewer;
	public M_TreasureRobList Modeler;

	public C_TreasureRobList():base()
	{
	}

	public override void Build()
	{
		name = "TreasureRobList";
		BuildModel(typeof(M_TreasureRobList));
		Modeler = ModelerGameObj.GetComponent (typeof(M_TreasureRobList)) as M_TreasureRobList;
		Modeler.Controler = this;

		BuildView("V_TreasureRobList");
		Viewer = ViewerGameObj.GetComponent (typeof(V_TreasureRobList)) as V_TreasureRobList;
		Modeler.Viewer = Viewer;

		Modeler.init ();
	}
}
