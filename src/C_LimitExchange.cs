/*
 * Creates the M_LimitExchange model and the V_LimitExchange view and points them at each other. It
 * then calls init; Destroy tears the model down before the base cleanup.
 */
using UnityEngine;

public class C_LimitExchange : ControlBase {

	public V_LimitExchange Viewer;
	public M_LimitExchange Modeler;
	
	public override void Build() {
		name = "LimitExchange";
		BuildModel (typeof(M_LimitExchange));
		Modeler = ModelerGameObj.GetComponent(typeof(M_LimitExchange)) as M_LimitExchange;
		Modeler.Controler = this;
		
		BuildView ("V_LimitExchange");
		Viewer = ViewerGameObj.GetComponent (typeof(V_LimitExchange)) as V_LimitExchange;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
