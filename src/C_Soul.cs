using UnityEngine;

/// <summary>
/// Builds over a view object that already exists; only the model is created, under _parent.
/// </summary>
public class C_Soul : ControlBase
{
	public V_Soul Viewer;
	public M_Soul Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "Soul";
		GameObject _go = BuildModel(typeof(M_Soul));
		_go.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_Soul)) as M_Soul;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_Soul)) as V_Soul;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
