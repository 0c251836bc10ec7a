/*
 * Sets up one treasure-avoid-war element around an existing view object. The model is created and
 * parented under the given transform, and the passed object becomes the view. The model is
 * initialized only after it has been linked to that view.
 */
using UnityEngine;

public class C_TreasureAvoidWar :ControlBase {

	public V_TreasureAvoidWar Viewer;
	public M_TreasureAvoidWar Modeler;
	
	public C_TreasureAvoidWar():base()
	{
	}
	
	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "TreasureAvoidWar";
		GameObject modelobject = 	BuildModel(typeof(M_TreasureAvoidWar));
		modelobject.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_TreasureAvoidWar)) as M_TreasureAvoidWar;
		Modeler.Controler = this;
		
		ViewerGameObj =_viewer;
		
		Viewer = ViewerGameObj.GetComponent (typeof(V_TreasureAvoidWar)) as V_TreasureAvoidWar;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
}
