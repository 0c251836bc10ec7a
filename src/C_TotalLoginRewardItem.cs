/*
 * Sets up one login-reward row around a view object the caller has already instantiated. The model
 * object is created and parented under the given transform, and the passed object becomes the
 * view. The model's init then hooks the receive button, which is why it runs only after the view
 * is linked.
 */
using UnityEngine;

public class C_TotalLoginRewardItem : ControlBase {

	public V_TotalLoginRewardItem Viewer;
	public M_TotalLoginRewardItem Modeler;

	public C_TotalLoginRewardItem():base()
	{}

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TotalLoginRewardItem";
		GameObject modelobject = 	BuildModel(typeof(M_TotalLoginRewardItem));
		modelobject.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_TotalLoginRewardItem)) as M_TotalLoginRewardItem;
		Modeler.Controler = this;

		ViewerGameObj =_viewer;

		Viewer = 	ViewerGameObj.GetComponent (typeof(V_TotalLoginRewardItem)) as V_TotalLoginRewardItem;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
}
