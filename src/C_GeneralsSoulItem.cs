/*
 * Controller for one soul-list entry: the caller passes an existing view object, while a new model
 * object is built under the given transform, linked to controller and view, then initialised.
 */
using UnityEngine;

public class C_GeneralsSoulItem : ControlBase {
	public V_GeneralsSoulItem Viewer;
	public M_GeneralsSoulItem Modeler;
	public void Build (GameObject _viewer,Transform _parent) {
		// Use this for initialization
		name = "C_GeneralsSoulItem";
		
		BuildModel (typeof(M_GeneralsSoulItem));
		ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_GeneralsSoulItem)) as M_GeneralsSoulItem;
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_GeneralsSoulItem)) as V_GeneralsSoulItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}

}
