using UnityEngine;

/// <summary>
/// Builds over a view object that already exists; only the model is created, under _parent.
/// </summary>
public class C_PointDropItem : ControlBase
{
	public V_PointDropItem Viewer;
	public M_PointDropItem Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "PointDropItem";
		GameObject _go = BuildModel(typeof(M_PointDropItem));
		_go.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_PointDropItem)) as M_PointDropItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_PointDropItem)) as V_PointDropItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
