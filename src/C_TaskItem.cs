/*
 * Builds one task list entry. The model object is created and placed under the given parent, but
 * the view is a GameObject the caller passes in rather than one loaded here. Both are linked
 * before init runs.
 */
using UnityEngine;

public class C_TaskItem : ControlBase {
	
	public V_TaskItem Viewer;
	public M_TaskItem Modeler;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "TaskItem";
		
		//M
		GameObject modelItem = BuildModel(typeof(M_TaskItem));
        modelItem.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_TaskItem)) as M_TaskItem;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_TaskItem)) as V_TaskItem;
		Modeler.Viewer = Viewer;

        Modeler.init();
	}

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
