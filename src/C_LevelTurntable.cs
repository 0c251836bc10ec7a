/*
 * Builds the level-turntable screen. It creates the model and view components, cross-links them,
 * and then runs init, which needs the view's buttons.
 */
using UnityEngine;

public class C_LevelTurntable : ControlBase {

	public V_LevelTurntable Viewer;
	public M_LevelTurntable Modeler;
	
	public override void Build() {
		name = "LevelTurntable";
		BuildModel (typeof(M_LevelTurntable));
		Modeler = ModelerGameObj.GetComponent(typeof(M_LevelTurntable)) as M_LevelTurntable;
		Modeler.Controler = this;
		
		BuildView ("V_LevelTurntable");
		Viewer = ViewerGameObj.GetComponent (typeof(V_LevelTurntable)) as V_LevelTurntable;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}

	public override void Destroy ()
	{
		// The model is torn down first so it drops its event listeners before the base controller
		// cleans up.
		Modeler.Destroy ();
		base.Destroy ();
	}
}
