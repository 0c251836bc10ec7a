/*
 * Controller for the VIP screen: it builds the model component, builds the view from the V_VIP
 * prefab, and links the two both ways before running the model's init.
 */
using UnityEngine;

public class C_VIP : ControlBase
{
	public V_VIP Viewer;
	public M_VIP Modeler;

	public override void Build()
	{
		name = "VIP";
		
		BuildModel(typeof(M_VIP));
		Modeler = ModelerGameObj.GetComponent(typeof(M_VIP)) as M_VIP;
		Modeler.Controler = this;
		
		BuildView("V_VIP");
		Viewer = ViewerGameObj.GetComponent( typeof(V_VIP) ) as V_VIP;
		Modeler.Viewer = Viewer;
		
		// init registers handlers on the viewer's buttons and reads from VipDatas, so Viewer must
		// be assigned before this call.
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}

}
