/*
 * Builds the prop-tips popup in one of two ways. The parameterless override has BuildView create
 * the viewer from the "V_PropItemTips" name, while the overload adopts a caller-supplied viewer
 * object and moves the model under the given parent. Both link model, controller and viewer before
 * calling init. This class declares no Destroy override, so the model's own Destroy is not called
 * here.
 */
using UnityEngine;
using SimpleJSON;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;

public class C_PropItemTips : ControlBase
{
	public V_PropItemTips Viewer;
	public M_PropItemTips Modeler;
		
	public override void Build()
	{		
		name							= "PropItemTips";
		BuildModel( typeof(M_PropItemTips) );
		Modeler							= ModelerGameObj.GetComponent(typeof( M_PropItemTips )) as M_PropItemTips;
		Modeler.Controler				= this;
		BuildView("V_PropItemTips");
		Viewer							= ViewerGameObj.GetComponent(typeof( V_PropItemTips )) as V_PropItemTips;
		Modeler.Viewer			= Viewer;
		Modeler.init();
	}
		
	public void Build (GameObject _viewer, Transform _parent)
	{
		name							= "PropItemTips";
		GameObject _model				= BuildModel (typeof(M_PropItemTips));
		_model.transform.parent			= _parent;
		Modeler							= ModelerGameObj.GetComponent (typeof(M_PropItemTips))as M_PropItemTips;
		Modeler.Controler				= this;
		ViewerGameObj					= _viewer;
		Viewer							= ViewerGameObj.GetComponent (typeof(V_PropItemTips))as V_PropItemTips;
		Modeler.Viewer					= Viewer;
		Modeler.init ();
	}
}
