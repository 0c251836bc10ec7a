/*
 * Assembles the total-login-reward panel. Build creates the model first, then the view, and links
 * the model to both before calling init. That order matters because init sends the list request,
 * and the reply handler writes into the view.
 */
using UnityEngine;

public class C_TotalLoginReward :ControlBase  {

	public V_TotalLoginReward Viewer;
	public M_TotalLoginReward Modeler;
	
	public C_TotalLoginReward():base()
	{
	}
	
	public override void Build()
	{
		name = "TotalLoginReward";
		BuildModel(typeof(M_TotalLoginReward));
		Modeler = ModelerGameObj.GetComponent (typeof(M_TotalLoginReward)) as M_TotalLoginReward;
		Modeler.Controler = this;
		
		BuildView("V_TotalLoginReward");
		Viewer = ViewerGameObj.GetComponent (typeof(V_TotalLoginReward)) as V_TotalLoginReward;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		// The model is torn down first, which removes its server-reply subscription, and only then
		// is the base teardown run.
		Modeler.Destroy ();
		base.Destroy ();
	}
}
