/*
 * Wires a single sign-in entry to a viewer object supplied by the caller. The model object is
 * placed under the given parent, and init is called only after controller and viewer links are
 * set.
 */
using UnityEngine;

using SimpleJSON;

public class C_SignInItem : ControlBase
{
	public V_SignInItem Viewer;
	public M_SignInItem Modeler;
	
	public void Build(GameObject _viewer,Transform _parent)
	{
		name="SignItem";
		GameObject _model				= BuildModel( typeof(M_SignInItem) );
		_model.transform.parent			= _parent;
		Modeler							= ModelerGameObj.GetComponent(typeof( M_SignInItem )) as M_SignInItem;
		Modeler.Controler				= this;
		ViewerGameObj					= _viewer;
		Viewer							= ViewerGameObj.GetComponent(typeof( V_SignInItem )) as V_SignInItem;
		Modeler.Viewer					= Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
