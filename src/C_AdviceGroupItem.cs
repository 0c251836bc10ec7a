/*
 * Builds one list-entry controller around a view object the caller has already instantiated. Only
 * the model object is created here, and it is parented under the given transform.
 */
using UnityEngine;

public class C_AdviceGroupItem : ControlBase
{
	public C_AdviceGroupItem()
	{
	}

	public void Build(GameObject _viewer, Transform _parent)
	{
		this.name = "AdviceGroupItem";
		GameObject gameObject = base.BuildModel(typeof(M_AdviceGroupItem));
		gameObject.transform.parent = _parent;
		this.Modeler = (base.ModelerGameObj.GetComponent(typeof(M_AdviceGroupItem)) as M_AdviceGroupItem);
		this.Modeler.Controler = this;
		// The caller's object must carry a V_AdviceGroupItem component; if it does not, Viewer and
		// Modeler.Viewer end up null.
		this.ViewerGameObj = _viewer;
		this.Viewer = (this.ViewerGameObj.GetComponent(typeof(V_AdviceGroupItem)) as V_AdviceGroupItem);
		this.Modeler.Viewer = this.Viewer;
		this.Modeler.init();
	}

	public V_AdviceGroupItem Viewer;

	public M_AdviceGroupItem Modeler;
}
