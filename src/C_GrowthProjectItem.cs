/*
 * Builds one growth-project row controller around a view object the caller has already
 * instantiated, then links model, controller and view before the model's init hooks the row
 * button.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class C_GrowthProjectItem : ControlBase
{
	public V_GrowthProjectItem Viewer;
	public M_GrowthProjectItem Modeler;

	public void Build(GameObject _viewer,Transform _parent)
	{
		name = "GrowthProjectItem";
		GameObject _modeler =  BuildModel(typeof(M_GrowthProjectItem));
		_modeler.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent(typeof(M_GrowthProjectItem)) as M_GrowthProjectItem;
		Modeler.Controler = this;
		
		// No view is built here; the caller's instance becomes the view.
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_GrowthProjectItem)) as V_GrowthProjectItem;
		
		Modeler.Viewer = Viewer;
		
		Modeler.init();
	}
	
	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy();
	}
}
