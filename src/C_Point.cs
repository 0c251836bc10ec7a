/*
 * Sets up one point: creates its model under the given parent, reuses the view object the caller
 * passes in, links them, and then initialises the model.
 */
using UnityEngine;

public class C_Point : ControlBase
{
    public V_Point Viewer;
    public M_Point Modeler;

    public void Build(GameObject _viewer, Transform _parent)
    {
        this.name = "Point";
        GameObject Model_Go = BuildModel(typeof(M_Point));

        Model_Go.transform.parent = _parent;

        Modeler = ModelerGameObj.GetComponent(typeof(M_Point)) as M_Point;
        Modeler.Controler = this;

        // No view is built here; the existing object passed in as _viewer is used.
        this.ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_Point)) as V_Point;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }
}
