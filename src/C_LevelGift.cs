/*
 * Builds the level-gift screen. It creates the M_LevelGift model and the V_LevelGift view, links
 * each to the other, and calls init last because init reads the view's buttons.
 */
using UnityEngine;

public class C_LevelGift : ControlBase {

	public V_LevelGift Viewer;
	public M_LevelGift Modeler;

	public override void Build() {
		name = "LevelGift";
		BuildModel (typeof(M_LevelGift));
		Modeler = ModelerGameObj.GetComponent(typeof(M_LevelGift)) as M_LevelGift;
		Modeler.Controler = this;
		
		BuildView ("V_LevelGift");
		Viewer = ViewerGameObj.GetComponent (typeof(V_LevelGift)) as V_LevelGift;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
