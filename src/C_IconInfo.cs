/*
 * Builds the user info popup by creating its model and its "V_IconInfo" view, linking them, and
 * calling init; Destroy unregisters the model's events before the base teardown.
 */
using UnityEngine;

public class C_IconInfo : ControlBase{
	public V_IconInfo Viewer;
	public M_IconInfo Modeler;
	
	public C_IconInfo (){
	}
	
	public override void Build (){
		name = "IconInfo";
		BuildModel (typeof(M_IconInfo));
		Modeler = ModelerGameObj.GetComponent (typeof(M_IconInfo)) as M_IconInfo;
		Modeler.Controler = this;
		
		BuildView ("V_IconInfo");
		Viewer = ViewerGameObj.GetComponent (typeof(V_IconInfo)) as V_IconInfo;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}

	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
