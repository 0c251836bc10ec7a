/*
 * Wraps a treasure icon object that was created elsewhere. Build creates a model parented under
 * the given transform, adopts the passed object as the view, links the two and then initializes
 * the model.
 */
using UnityEngine;

public class C_TreasureIcon :ControlBase  {

	
	public V_TreasureIcon Viewer;
	public M_TreasureIcon Modeler;
	
	public C_TreasureIcon():base()
	{}
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TreasureIcon";
		GameObject modelobject = 	BuildModel(typeof(M_TreasureIcon));
		modelobject.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_TreasureIcon)) as M_TreasureIcon;
		Modeler.Controler = this;
		
		ViewerGameObj =_viewer;
		
		Viewer = 	ViewerGameObj.GetComponent (typeof(V_TreasureIcon)) as V_TreasureIcon;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
}
