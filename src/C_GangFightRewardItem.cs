using UnityEngine;
using SimpleJSON;

public class C_GangFightRewardItem : ControlBase
{
	public V_GangFightRewardItem Viewer;
	public M_GangFightRewardItem Modeler;

	/// <summary>
	/// Wraps a row the caller instantiated; the row's data goes to the model's init.
	/// </summary>
	public void Build(GameObject _viewer, Transform _parent, JSONNode _json, int i)
	{
		name = "C_GangFightRewardItem";
		BuildModel(typeof(M_GangFightRewardItem));
		ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent ( typeof( M_GangFightRewardItem ) ) as M_GangFightRewardItem;
		Modeler.Controller = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent ( typeof( V_GangFightRewardItem ) ) as V_GangFightRewardItem;
		Modeler.Viewer = Viewer;
		Modeler.init(_json, i);
	}

	public override void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
