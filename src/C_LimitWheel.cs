/*
 * Builds the LimitWheel control: it creates the model, then the view, links them both ways, and
 * calls init last so the model already has its Viewer; Destroy clears the model first.
 */
using UnityEngine;
using SimpleJSON;

public class C_LimitWheel : ControlBase {
	public V_LimitWheel Viewer;
	public M_LimitWheel Modeler;

	public override void Build() {
		this.name = "LimitWheel";
		BuildModel(typeof(M_LimitWheel));
		Modeler = ModelerGameObj.GetComponent(typeof(M_LimitWheel)) as M_LimitWheel;
		Modeler.Controler = this;
		
		BuildView("V_LimitWheel");
		Viewer = ViewerGameObj.GetComponent(typeof(V_LimitWheel)) as V_LimitWheel;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	public override void Destroy(){
		Modeler.Destroy();
		base.Destroy();
	}

}
