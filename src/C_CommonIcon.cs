/*
 * Connects one icon's model to an existing viewer object. Build creates the model under the given
 * parent, links it both ways, then calls init last, when the viewer is set; Destroy clears the
 * model before the base.
 */
using UnityEngine;

using SimpleJSON;

public class C_CommonIcon:ControlBase
{
	public V_CommonIcon Viewer;
	public M_CommonIcon Modeler;
	
	public void Build (GameObject _viewer, Transform _parent)
	{
		name							= "CommonIcon";
		GameObject _model				= BuildModel (typeof(M_CommonIcon));
		_model.transform.parent			= _parent;
		Modeler							= ModelerGameObj.GetComponent (typeof(M_CommonIcon))as M_CommonIcon;
		Modeler.Controler				= this;
		ViewerGameObj					= _viewer;
		Viewer							= ViewerGameObj.GetComponent (typeof(V_CommonIcon))as V_CommonIcon;
		Modeler.Viewer					= Viewer;
		Modeler.init ();
	}
	
	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
