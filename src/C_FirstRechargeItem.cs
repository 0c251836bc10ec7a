using UnityEngine;

/// <summary>
/// Row controller for one first recharge reward; uses the given view.
/// </summary>
public class C_FirstRechargeItem : ControlBase {
	public V_FirstRechargeItem Viewer;
	public M_FirstRechargeItem Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "FirstRechargeItem";
		GameObject go = BuildModel(typeof(M_FirstRechargeItem));
		go.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_FirstRechargeItem)) as M_FirstRechargeItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_FirstRechargeItem)) as V_FirstRechargeItem;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
