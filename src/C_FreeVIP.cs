/*
 * Builds the M_FreeVIP model first, because buildView stores the new view on Modeler. It then
 * builds the V_FreeVIP view and runs init, which wires the close and get-VIP buttons; Destroy
 * unregisters the model's listener before base teardown.
 */
using UnityEngine;

public class C_FreeVIP : ControlBase
{
	public M_FreeVIP Modeler;
	public V_FreeVIP Viewer;
	
	public override void Build()
	{
		name = "FreeVIP";
		buildModel();
		buildView();
		Modeler.init();
	}
	
	private void buildModel()
	{
		BuildModel(typeof(M_FreeVIP));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FreeVIP)) as M_FreeVIP;
		Modeler.Controler = this;
	}
	
	private void buildView()
	{
		BuildView("V_FreeVIP");
		Viewer = ViewerGameObj.GetComponent(typeof(V_FreeVIP)) as V_FreeVIP;
		Modeler.Viewer = Viewer;
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
