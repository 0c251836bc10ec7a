/*
 * Controller for one move list entry: the model is built and parented under the caller's
 * transform, while the view is an existing GameObject passed in.
 */
using UnityEngine;

public class C_MoveItem : ControlBase 
{
	public V_MoveItem Viewer;
	public M_MoveItem Modeler;
	
	public void Build (GameObject _viewer, Transform _parent)
	{
		name = "MoveItem";
		GameObject _parentObj = BuildModel(typeof(M_MoveItem));
		_parentObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_MoveItem)) as M_MoveItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_MoveItem)) as V_MoveItem;
		Modeler.Viewer = Viewer;
        Modeler.init();
	}
    public override void Destroy()
    {
        // Only the base teardown runs; the model's Destroy is not called here.
        base.Destroy();
    }
}
