/*
 * Creates the M_UserInfo model, loads the V_UserInfo view, links the two and only then calls init;
 * Destroy tears down the model before the base controller.
 */
using UnityEngine;

public class C_UserInfo : ControlBase
{
	public V_UserInfo Viewer;
	public M_UserInfo Modeler;

	public override void Build()
	{
		name = "UserInfo";
		BuildModel(typeof(M_UserInfo));
		Modeler = ModelerGameObj.GetComponent(typeof(M_UserInfo)) as M_UserInfo;
		Modeler.Controler = this;
		BuildView("V_UserInfo");
		Viewer = ViewerGameObj.GetComponent(typeof(V_UserInfo)) as V_UserInfo;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
