/*
 * Builds the guide screen by creating the model and the view, linking them, and calling the
 * model's init last; Destroy runs the model's cleanup before the base teardown.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class C_Guide : ControlBase
{
	public V_Guide Viewer;
	public M_Guide Modeler;

	public override void Build(){
		name = "Guide";
		BuildModel(typeof(M_Guide));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Guide)) as M_Guide;
		Modeler.Controler = this;
		
		BuildView("V_Guide");
		Viewer = ViewerGameObj.GetComponent(typeof(V_Guide)) as V_Guide;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy(){
		Modeler.Destroy();
		base.Destroy();
	}
}
