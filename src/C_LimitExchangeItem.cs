/*
 * Wires one exchange slot's model to a view the caller has already instantiated and parents the
 * model's GameObject under the given transform. init runs last, so the model has its viewer and
 * controller before it starts.
 */
using UnityEngine;

public class C_LimitExchangeItem: ControlBase
{
	public V_LimitExchangeItem Viewer;
	public M_LimitExchangeItem Modeler;

	public C_LimitExchangeItem ()
	{
	}
	
	public void Build (GameObject _viewer, Transform _parent)
	{
		name = "LimitExchangeItem";
		GameObject modelerGameObj = BuildModel (typeof(M_LimitExchangeItem));
		modelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_LimitExchangeItem)) as M_LimitExchangeItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = (ViewerGameObj.GetComponent (typeof(V_LimitExchangeItem)) as V_LimitExchangeItem);
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
		
	public override void Destroy ()
	{
		Modeler.Destroy();
		base.Destroy ();
	}
}
