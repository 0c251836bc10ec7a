/*
 * Row controller over an existing view object: builds only the model, reparents it under _parent,
 * takes _viewer as its view and starts the model.
 */
using UnityEngine;

public class C_TreasureRobItem :ControlBase  {

	public V_TreasureRobItem Viewer;
	public M_TreasureRobItem Modeler;

	public C_TreasureRobItem():base()
	{}

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TreasureRobItem";
		GameObject modelobject = BuildModel(typeof(M_TreasureRobItem));
		// Setting transform.parent keeps the model's world position.
		modelobject.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_TreasureRobItem)) as M_TreasureRobItem;
		Modeler.Controler = this;

		ViewerGameObj = _viewer;

		Viewer = ViewerGameObj.GetComponent (typeof(V_TreasureRobItem)) as V_TreasureRobItem;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
}
