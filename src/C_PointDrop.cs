/*
 * Creates the point drop model, attaches this controller and then the loaded view to it, and runs
 * init last; Destroy tears down the model first.
 */
using UnityEngine;

public class C_PointDrop : ControlBase
{
	public V_PointDrop Viewer;
	public M_PointDrop Modeler;

	public override void Build()
	{
		name = "PointDrop";
		BuildModel(typeof(M_PointDrop));
		Modeler = ModelerGameObj.GetComponent(typeof(M_PointDrop)) as M_PointDrop;
		Modeler.Controler = this;
		BuildView("V_PointDrop");
		Viewer = ViewerGameObj.GetComponent(typeof(V_PointDrop)) as V_PointDrop;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
