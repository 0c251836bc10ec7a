/*
 * Builds M_Destiny and the V_Destiny view, links the model to both, then calls init; Destroy runs
 * the model's Destroy before the base.
 */
using UnityEngine;

public class C_Destiny : ControlBase
{
	public V_Destiny Viewer;
	public M_Destiny Modeler;

	public override void Build()
	{
		name = "Destiny";
		BuildModel(typeof(M_Destiny));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Destiny)) as M_Destiny;
		Modeler.Controler = this;
		BuildView("V_Destiny");
		Viewer = ViewerGameObj.GetComponent(typeof(V_Destiny)) as V_Destiny;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
