/*
 * Creates the soul info model and view, hands the model its controller and view, then initialises
 * it; teardown handles the model before the base.
 */
using UnityEngine;

public class C_SoulInfo : ControlBase
{
	public V_SoulInfo Viewer;
	public M_SoulInfo Modeler;

	public override void Build()
	{
		name = "SoulInfo";
		BuildModel(typeof(M_SoulInfo));
		Modeler = ModelerGameObj.GetComponent(typeof(M_SoulInfo)) as M_SoulInfo;
		Modeler.Controler = this;
		BuildView("V_SoulInfo");
		Viewer = ViewerGameObj.GetComponent(typeof(V_SoulInfo)) as V_SoulInfo;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
