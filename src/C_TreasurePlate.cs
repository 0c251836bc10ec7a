/*
 * Wraps a caller-supplied view: only the model is created and put under _parent, then the view is
 * wired in before init.
 */
using UnityEngine;

public class C_TreasurePlate :ControlBase  {

	public V_TreasurePlate Viewer;
	public M_TreasurePlate Modeler;

	public C_TreasurePlate():base()
	{}

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TreasurePlate";
		GameObject modelobject = BuildModel(typeof(M_TreasurePlate));
		modelobject.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_TreasurePlate)) as M_TreasurePlate;
		Modeler.Controler = this;

		// Assigned here instead of calling BuildView, so no new view is loaded.
		ViewerGameObj = _viewer;

		Viewer = ViewerGameObj.GetComponent (typeof(V_TreasurePlate)) as V_TreasurePlate;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}

	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
