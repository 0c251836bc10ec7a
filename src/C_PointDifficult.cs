/*
 * Sets up one difficulty point: creates its model under the caller's parent, uses the supplied
 * object as its view, links the model to both, and then initialises the model.
 */
using UnityEngine;

public class C_PointDifficult : ControlBase
{
    public V_PointDifficult Viewer;
    public M_PointDifficult Modeler;

    public void Build(GameObject _viewer, Transform _parent)
    {
        this.name = "PointDifficult";
        GameObject Model_Go = BuildModel(typeof(M_PointDifficult));

        Model_Go.transform.parent = _parent;

        Modeler = ModelerGameObj.GetComponent(typeof(M_PointDifficult)) as M_PointDifficult;
        Modeler.Controler = this;

        this.ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_PointDifficult)) as V_PointDifficult;
        Modeler.Viewer = Viewer;

        // This is called last, so the model already holds Viewer and Controler when it starts.
        Modeler.init();
    }
}
