/*
 * Builds the level-up popup: model first, then view, then init, since init registers the confirm
 * button and fills the view's labels.
 */
using UnityEngine;

public class C_LevelUp : ControlBase {
	
	public V_LevelUp Viewer;
	public M_LevelUp Modeler;

	public override void Build() {
		name = "LevelUp";
		BuildModel (typeof(M_LevelUp));
		Modeler = ModelerGameObj.GetComponent(typeof(M_LevelUp)) as M_LevelUp;
		Modeler.Controler = this;
		
		BuildView ("V_LevelUp");
		Viewer = ViewerGameObj.GetComponent (typeof(V_LevelUp)) as V_LevelUp;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		base.Destroy ();
		Modeler.Destroy ();
	}
}
