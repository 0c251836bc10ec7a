/*
 * Builds the model, links it back here, loads the V_GoodPointDrop view, passes it to the model and
 * starts it; Destroy ends the model before base teardown.
 */
using UnityEngine;

public class C_GoodPointDrop : ControlBase
{
	public V_GoodPointDrop Viewer;
	public M_GoodPointDrop Modeler;

	public override void Build()
	{
		name = "GoodPointDrop";
		BuildModel(typeof(M_GoodPointDrop));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GoodPointDrop)) as M_GoodPointDrop;
		Modeler.Controler = this;
		BuildView("V_GoodPointDrop");
		Viewer = ViewerGameObj.GetComponent(typeof(V_GoodPointDrop)) as V_GoodPointDrop;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
