/*
 * Builds one chat bubble: the model object is parented under the given transform, the view is an
 * already instantiated bubble, and the model is started after linking.
 */
using UnityEngine;

public class C_ChatItem : ControlBase{
	public V_ChatItem Viewer;
	public M_ChatItem Modeler;
	
	public C_ChatItem (){
	}
	
	public void Build(GameObject _viewer, Transform _parent){
		name = "ChatItem";
		
		GameObject _go = BuildModel (typeof(M_ChatItem));
		_go.transform.parent = _parent;
		
		Modeler = ModelerGameObj.GetComponent (typeof(M_ChatItem)) as M_ChatItem;
		Modeler.Controler = this;
		
		// The viewer is supplied by the caller instead of being built here, so M_Chat controls
		// which bubble prefab, left or right, is used.
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_ChatItem)) as V_ChatItem;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}
}
