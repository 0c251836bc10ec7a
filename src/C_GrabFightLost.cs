/*
 * Model first, then view; both links reach the model before init.
 */
using UnityEngine;

/// <summary>
/// Builds the grab fight lose screen.
/// </summary>
public class C_GrabFightLost : ControlBase
{
	public V_GrabFightLost Viewer;
	public M_GrabFightLost Modeler;
	
	public override void Build()
	{
		name = "GrabFightLost";
		BuildModel(typeof(M_GrabFightLost));
		// ModelerGameObj must carry an M_GrabFightLost; otherwise the as cast gives null and the
		// next line throws.
		Modeler = ModelerGameObj.GetComponent(typeof(M_GrabFightLost)) as M_GrabFightLost;
		Modeler.Controler = this;
		BuildView("V_GrabFightLost");
		Viewer = ViewerGameObj.GetComponent(typeof(V_GrabFightLost)) as V_GrabFightLost;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
