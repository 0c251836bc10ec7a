/*
 * One settlement row over a view the caller made: the model alone is created, parented under
 * _parent, then fed the given view and started.
 */
using UnityEngine;

public class C_TreasureRobSettlementItem :ControlBase  {

	public V_TreasureRobSettlementItem Viewer;
	public M_TreasureRobSettlementItem Modeler;

	public C_TreasureRobSettlementItem():base()
	{}

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TreasureRobSettlementItem";
		GameObject modelobject = BuildModel(typeof(M_TreasureRobSettlementItem));
		modelobject.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_TreasureRobSettlementItem)) as M_TreasureRobSettlementItem;
		Modeler.Controler = this;

		// Replaces BuildView; the component fetched below must already be on _viewer.
		ViewerGameObj = _viewer;

		Viewer = ViewerGameObj.GetComponent (typeof(V_TreasureRobSettlementItem)) as V_TreasureRobSettlementItem;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
}
