/*
 * Controller for one generals list entry. The caller supplies the view object rather than having
 * it loaded; the model is parented under the given transform, linked to both sides, then
 * initialised.
 */
using UnityEngine;

public class C_GeneralsItem : ControlBase {
	public V_GeneralsItem Viewer;//界面引用
	public M_GeneralsItem Modeler;//数据引用
	public void Build (GameObject _viewer,Transform _parent) {
		// Use this for initialization
		name = "C_GeneralsItem";
		
		BuildModel (typeof(M_GeneralsItem));
		ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent (typeof(M_GeneralsItem)) as M_GeneralsItem;
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent (typeof(V_GeneralsItem)) as V_GeneralsItem;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();

	}

    public void setViewActive(bool show)
    {
        // Hides or shows only the entry's view object; the model object is not touched.
        Viewer.gameObject.SetActive(show);
    }

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}

}
