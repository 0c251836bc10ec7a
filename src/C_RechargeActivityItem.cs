/*
 * Wires one recharge activity row. It builds a model under the given parent, reuses an existing
 * view GameObject instead of building one, links the two, and then initializes the model.
 */
using UnityEngine;

public class C_RechargeActivityItem : ControlBase {

	public V_RechargeActivityItem Viewer;
	public M_RechargeActivityItem Modeler;
	
	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "RechargeActivityItem";
		
		// This local Modeler hides the field, so the lines below reach the field through this.
		GameObject Modeler= BuildModel(typeof(M_RechargeActivityItem));
		Modeler.transform.parent = _parent;
		
		this.Modeler = ModelerGameObj.GetComponent(typeof(M_RechargeActivityItem)) as M_RechargeActivityItem;
		this.Modeler.Controler = this;
		
		this.ViewerGameObj = _viewer;
		this.Viewer = ViewerGameObj.GetComponent(typeof(V_RechargeActivityItem)) as V_RechargeActivityItem;
		this.Modeler.Viewer = this.Viewer;
		
		// Runs last because init registers a click handler on Viewer.ReceiveBtn, so Viewer must
		// already be set.
		this.Modeler.init ();
	}
}
