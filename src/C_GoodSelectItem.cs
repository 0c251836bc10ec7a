using UnityEngine;

/// <summary>
/// Builds over a view object that already exists; only the model is created, under _parent.
/// </summary>
public class C_GoodSelectItem : ControlBase
{
	public V_GoodSelectItem Viewer;
	public M_GoodSelectItem Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "GoodSelectItem";
		GameObject _go = BuildModel(typeof(M_GoodSelectItem));
		_go.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_GoodSelectItem)) as M_GoodSelectItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_GoodSelectItem)) as V_GoodSelectItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	/// <summary>
	/// Pooled rows beyond the current list are hidden instead of destroyed.
	/// </summary>
	public void setViewActive(bool _active)
	{
		ViewerGameObj.SetActive(_active);
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
