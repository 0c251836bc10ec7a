using UnityEngine;

/// <summary>
/// Builds over a view object that already exists; only the model is created, under _parent.
/// </summary>
public class C_SoulItem : ControlBase
{
	public V_SoulItem Viewer;
	public M_SoulItem Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "SoulItem";
		GameObject _go = BuildModel(typeof(M_SoulItem));
		_go.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_SoulItem)) as M_SoulItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_SoulItem)) as V_SoulItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
