using UnityEngine;

/// <summary>
/// Row controller for one contest reward in the reward preview; uses the given view.
/// </summary>
public class C_ContestRewardItem : ControlBase {
	public M_ContestRewardItem Modeler;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "ContestRewardItem";
		GameObject go = BuildModel(typeof(M_ContestRewardItem));
		go.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_ContestRewardItem)) as M_ContestRewardItem;
		Modeler.Controler = this;
		ViewerGameObj = _viewer;
	}
}
