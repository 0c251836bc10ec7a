/*
 * Controller for one recharge activity row. M_SingleRecharge creates the row's view from a
 * template and passes it in. This controller puts its model under the given parent, links the view
 * and starts the model, which hooks up the row's claim button.
 */
using UnityEngine;

public class C_SingleRechargeItem : ControlBase
{
	
	public V_SingleRechargeItem Viewer = null;
	public M_SingleRechargeItem Modeler = null;
	
	public C_SingleRechargeItem ()
	{
		
	}
	
	/// <summary>
	/// No view is loaded: _viewer must already carry a V_SingleRechargeItem component.
	/// </summary>
	public void Build(GameObject _viewer, Transform _parent)
	{
		this.name = "SingleRechargeItem";
		
		GameObject gameObject = this.BuildModel (typeof(M_SingleRechargeItem));
		gameObject.transform.parent = _parent;

		Modeler = this.ModelerGameObj.GetComponent (typeof(M_SingleRechargeItem)) as M_SingleRechargeItem;
		Modeler.Controler = this;
		
		//View
		this.ViewerGameObj = _viewer;
		Viewer = (ViewerGameObj.GetComponent (typeof(V_SingleRechargeItem)) as V_SingleRechargeItem);
		Modeler.Viewer = this.Viewer;
		
		// init subscribes to Viewer.RewardBtn clicks, so Viewer must be set before this call.
		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
