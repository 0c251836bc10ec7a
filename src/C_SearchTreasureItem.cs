/*
 * Builds one search treasure list item around a view object the caller has already instantiated,
 * instead of loading a view by name as the screen controllers do.
 */
using UnityEngine;

public class C_SearchTreasureItem : ControlBase
{
    public V_SearchTreasureItem Viewer;
    public M_SearchTreasureItem Modeler;

    public C_SearchTreasureItem()
	{
	}

    /// <summary>
    /// _viewer must carry a V_SearchTreasureItem component; the object returned by BuildModel is
    /// reparented under _parent.
    /// </summary>
    public void Build(GameObject _viewer, Transform _parent)
	{
        name = "SearchTreasureItem";

        GameObject obj = BuildModel(typeof(M_SearchTreasureItem));
        obj.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_SearchTreasureItem)) as M_SearchTreasureItem;
        Modeler.Controler = this;
        
        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_SearchTreasureItem)) as V_SearchTreasureItem;
        Modeler.Viewer = Viewer;
        
        Modeler.init();
	}
}
