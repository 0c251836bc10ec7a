/*
 * Wraps a caller-made view object that must have V_ArenaItem. A fresh model object is created,
 * parented under _parent and linked both ways before init.
 */
using UnityEngine;

public class C_ArenaItem : ControlBase
{
	public C_ArenaItem()
	{
	}

	public void Build(GameObject _viewer, Transform _parent)
	{
		this.name = "ArenaItem";
		GameObject gameObject = base.BuildModel(typeof(M_ArenaItem));
		gameObject.transform.parent = _parent;
		this.Modeler = (base.ModelerGameObj.GetComponent(typeof(M_ArenaItem)) as M_ArenaItem);
		this.Modeler.Controler = this;
		this.ViewerGameObj = _viewer;
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_ArenaItem)) as V_ArenaItem);
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}

	public V_ArenaItem Viewer;

	public M_ArenaItem Modeler;
}
