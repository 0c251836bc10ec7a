/*
 * Controller for one trial reward entry; it creates its model but reuses a view object supplied by
 * the caller instead of building one.
 */
using UnityEngine;

public class C_TrialRewardItem : ControlBase {

	public V_TrialRewardItem Viewer;
	public M_TrialRewardItem Modeler;

	public void Build (GameObject _viewer, Transform _parent)
	{
		name = "TrialRewardItem";
		GameObject go = BuildModel(typeof(M_TrialRewardItem));
		// The model object is parented under _parent so it follows the caller's hierarchy.
		go.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_TrialRewardItem)) as M_TrialRewardItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_TrialRewardItem)) as V_TrialRewardItem;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
