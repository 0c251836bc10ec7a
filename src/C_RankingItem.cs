/*
 * Builds one ranking entry: it creates the model object under the given parent, links model,
 * controller and the supplied viewer's V_RankingItem, and only then calls the model's init.
 */
using UnityEngine;

public class C_RankingItem : ControlBase
{
    public V_RankingItem Viewer;
    public M_RankingItem Modeler;

    public void Build(GameObject _viewer, Transform _parent)
    {
        name = "RankingItem";
        GameObject modeler = BuildModel(typeof(M_RankingItem));
        modeler.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_RankingItem)) as M_RankingItem;
        Modeler.Controler = this;

        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_RankingItem)) as V_RankingItem;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }
}
