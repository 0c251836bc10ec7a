/*
 * Builds the growth-project screen by creating the model, then the view, and linking both, and
 * only then calling the model's init, which needs the viewer; Destroy runs the model's cleanup
 * before the base teardown.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class C_GrowthProject : ControlBase
{
	public V_GrowthProject Viewer;
	public M_GrowthProject Modeler;

	public override void Build(){
		name = "GrowthProject";
		BuildModel(typeof(M_GrowthProject));
		Modeler = ModelerGameObj.GetComponent(typeof(M_GrowthProject)) as M_GrowthProject;
		Modeler.Controler = this;
		
		BuildView("V_GrowthProject");
		Viewer = ViewerGameObj.GetComponent(typeof(V_GrowthProject)) as V_GrowthProject;
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy(){
		Modeler.Destroy();
		base.Destroy();
	}
}
