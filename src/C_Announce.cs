/*
 * Builds the announcement model, links it to this controller, builds the view and hands it over;
 * init runs last because it hooks the view's buttons.
 */
using UnityEngine;

public class C_Announce : ControlBase {
	public V_Announce Viewer;
	public M_Announce Modeler;
	
	public override void Build()
	{
		name = "Announce";
		BuildModel(typeof(M_Announce));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Announce)) as M_Announce;
		Modeler.Controler = this;
		BuildView("V_Announce");	
		Viewer = ViewerGameObj.GetComponent(typeof(V_Announce)) as V_Announce;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
