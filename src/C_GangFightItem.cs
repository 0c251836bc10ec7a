using UnityEngine;
using SimpleJSON;

public class C_GangFightItem : ControlBase
{
	public V_GangFightItem Viewer;
	public M_GangFightItem Modeler;

	/// <summary>
	/// Wraps a row the caller instantiated; the row's data goes to the model's init.
	/// </summary>
	public void Build(GameObject _viewer, Transform _parent, JSONNode _json, int i)
	{
		name = "C_GangFightItem";
		BuildModel(typeof(M_GangFightItem));
		ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent ( typeof( M_GangFightItem ) ) as M_GangFightItem;
		Modeler.Controller = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent ( typeof( V_GangFightItem ) ) as V_GangFightItem;
		Modeler.Viewer = Viewer;
		Modeler.init(_json, i);
	}

	public override void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
