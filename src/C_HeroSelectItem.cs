using UnityEngine;

/// <summary>
/// Builds over a view object that already exists; only the model is created, under _parent.
/// </summary>
public class C_HeroSelectItem : ControlBase
{
	public V_HeroSelectItem Viewer;
	public M_HeroSelectItem Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "HeroSelectItem";
		GameObject _go = BuildModel(typeof(M_HeroSelectItem));
		_go.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_HeroSelectItem)) as M_HeroSelectItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_HeroSelectItem)) as V_HeroSelectItem;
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
