/*
 * Creates the star reward popup in a fixed order: the model, its link back to this controller, the
 * V_AstrologyRewordPopup view, the view handed to the model, and only then the model's init.
 */
using UnityEngine;

/// <summary>
/// Controller for the star reward popup.
/// </summary>
public class C_AstrologyRewordPopup : ControlBase {
	public V_AstrologyRewordPopup Viewer;
	public M_AstrologyRewordPopup Modeler;

	public override void Build()
	{
		name = "AstrologyRewordPopup";
		BuildModel(typeof(M_AstrologyRewordPopup));
		Modeler = ModelerGameObj.GetComponent(typeof(M_AstrologyRewordPopup)) as M_AstrologyRewordPopup;
		Modeler.Controler = this;
		BuildView("V_AstrologyRewordPopup");
		Viewer = ViewerGameObj.GetComponent(typeof(V_AstrologyRewordPopup)) as V_AstrologyRewordPopup;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
