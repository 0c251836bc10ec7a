using UnityEngine;
using SimpleJSON;

public class C_GangOverItem : ControlBase
{
	public V_GangOverItem Viewer;
	public M_GangOverItem Modeler;

	/// <summary>
	/// Wraps a row the caller instantiated; the row's data goes to the model's init.
	/// </summary>
	public void Build(GameObject _viewer, Transform _parent, JSONNode _json, int i)
	{
		name = "C_GangOverItem";
		BuildModel(typeof(M_GangOverItem));
		ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent ( typeof( M_GangOverItem ) ) as M_GangOverItem;
		Modeler.Controller = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent ( typeof( V_GangOverItem ) ) as V_GangOverItem;
		Modeler.Viewer = Viewer;
		Modeler.init(_json, i);
	}

	public override void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
