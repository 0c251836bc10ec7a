/*
 * Builds an exchange-entry controller whose model object is new and goes under _parent. Its view
 * is the existing object the caller passes in, which must carry V_ArenaExchange.
 */
using UnityEngine;

public class C_ArenaExchange : ControlBase
{
	public C_ArenaExchange()
	{
	}

	public void Build(GameObject _viewer, Transform _parent)
	{
		this.name = "ArenaExchange";
		GameObject gameObject = base.BuildModel(typeof(M_ArenaExchange));
		gameObject.transform.parent = _parent;
		this.Modeler = (base.ModelerGameObj.GetComponent(typeof(M_ArenaExchange)) as M_ArenaExchange);
		this.Modeler.Controler = this;
		this.ViewerGameObj = _viewer;
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_ArenaExchange)) as V_ArenaExchange);
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}

	public V_ArenaExchange Viewer;

	public M_ArenaExchange Modeler;
}
