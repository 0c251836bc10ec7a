using UnityEngine;

/// <summary>
/// Controller for one helper head at a mine; uses the given view.
/// </summary>
public class C_headItem : ControlBase {
	public V_headItem Viewer;
	public M_headItem Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "headItem";
		GameObject go = BuildModel(typeof(M_headItem));
		go.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_headItem)) as M_headItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_headItem)) as V_headItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
