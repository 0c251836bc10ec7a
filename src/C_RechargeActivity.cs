/*
 * Builds the model when the control is built, but creates the view only when show_view is called.
 * The model calls show_view when the first init reply arrives. Destroy tears down the model before
 * the base control.
 */
using UnityEngine;

public class C_RechargeActivity : ControlBase {

	public V_RechargeActivity Viewer;
	public M_RechargeActivity Modeler;
	
	public override void Build()
	{
		name = "RechargeActivity";
		

		BuildModel(typeof(M_RechargeActivity));


		Modeler = ModelerGameObj.GetComponent(typeof(M_RechargeActivity)) as M_RechargeActivity;
		Modeler.Controler = this;
		Modeler.init ();
	}
	
	/// <summary>
	/// Must run before any code that writes to Modeler.Viewer, because this is the only place the
	/// view is attached to the model.
	/// </summary>
	public void show_view()
	{
		BuildView("V_RechargeActivity");
		
		Viewer = ViewerGameObj.GetComponent(typeof(V_RechargeActivity)) as V_RechargeActivity;	
		Modeler.Viewer = Viewer;

	}

	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
