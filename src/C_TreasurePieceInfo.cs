/*
 * Sets up a treasure piece info element for a view object supplied by the caller. The model is
 * created under the given parent transform, the passed object becomes the view, and the model's
 * init runs once both are linked.
 */
using UnityEngine;

public class C_TreasurePieceInfo :ControlBase  {

	public V_TreasurePieceInfo Viewer;
	public M_TreasurePieceInfo Modeler;
	
	public C_TreasurePieceInfo():base()
	{}
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TreasurePieceInfo";
		GameObject modelobject = 	BuildModel(typeof(M_TreasurePieceInfo));
		modelobject.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_TreasurePieceInfo)) as M_TreasurePieceInfo;
		Modeler.Controler = this;
		
		ViewerGameObj =_viewer;
		
		Viewer = 	ViewerGameObj.GetComponent (typeof(V_TreasurePieceInfo)) as V_TreasurePieceInfo;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
}
