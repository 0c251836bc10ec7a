/*
 * Builds the bag-full tips window. It creates the M_BagFullTips model, loads the V_BagFullTips
 * view and links the two to each other and to this controller. Only then does it call init,
 * because init attaches handlers to the view's buttons. Destroy releases the model before the base
 * teardown.
 */
using UnityEngine;

public class C_BagFullTips : ControlBase {

	public M_BagFullTips Modeler;
	public V_BagFullTips Viewer;
	
	public override void Build()
    {
		name = "BagFullTips";

		buildModel();
		buildView();
		
		Modeler.init();
    }

	private void buildModel () 
	{
        BuildModel(typeof(M_BagFullTips));

		Modeler = ModelerGameObj.GetComponent (typeof(M_BagFullTips)) as M_BagFullTips;
		Modeler.Controler = this;
	}
	
	private void buildView () 
	{
        BuildView("V_BagFullTips");

		Viewer = ViewerGameObj.GetComponent (typeof(V_BagFullTips)) as V_BagFullTips;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
