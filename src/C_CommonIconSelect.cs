/*
 * Wires an icon-select model to a viewer GameObject that already exists. Build reparents the new
 * model object under the caller's transform and calls init only after both links are set; Destroy
 * tears down the model first, then the base.
 */
using UnityEngine;

using SimpleJSON;

public class C_CommonIconSelect:ControlBase
{
	public M_CommonIconSelect Modeler;
	public V_CommonIconSelect Viewer;
	
	public void Build (GameObject _viewer, Transform _parent)
	{
		name							= "CommonIconSelect";
		GameObject _model				= BuildModel (typeof(M_CommonIconSelect));
		_model.transform.parent			= _parent;
		Modeler							= ModelerGameObj.GetComponent (typeof(M_CommonIconSelect))as M_CommonIconSelect;
		Modeler.Controler				= this;
		ViewerGameObj					= _viewer;
		Viewer							= ViewerGameObj.GetComponent (typeof(V_CommonIconSelect))as V_CommonIconSelect;
		Modeler.Viewer					= Viewer;
		Modeler.init ();
	}
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
