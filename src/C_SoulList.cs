/*
 * Builds the soul list model, loads V_SoulList, passes the view into the model and then calls
 * init; Destroy cleans the model before the base.
 */
using UnityEngine;

public class C_SoulList : ControlBase
{
	public V_SoulList Viewer;
	public M_SoulList Modeler;

	public override void Build()
	{
		name = "SoulList";
		BuildModel(typeof(M_SoulList));
		Modeler = ModelerGameObj.GetComponent(typeof(M_SoulList)) as M_SoulList;
		Modeler.Controler = this;
		BuildView("V_SoulList");
		Viewer = ViewerGameObj.GetComponent(typeof(V_SoulList)) as V_SoulList;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
