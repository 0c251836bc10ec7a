/*
 * Sets up one settlement entry around a view object the caller already has, instead of building a
 * new one. The new model object goes under the given parent, and the model is initialised once its
 * links are in place.
 */
using UnityEngine;

public class C_FightSettlementItem : ControlBase
{
    public V_FightSettlementItem Viewer;
    public M_FightSettlementItem Modeler;

    public void Build(GameObject _viewer, Transform _parent)
    {
        this.name = "FightSettlementItem";
        GameObject Model_Go = BuildModel(typeof(M_FightSettlementItem));

        Model_Go.transform.parent = _parent;

        Modeler = ModelerGameObj.GetComponent(typeof(M_FightSettlementItem)) as M_FightSettlementItem;
        Modeler.Controler = this;

        // The caller's _viewer becomes this controller's view. If it has no V_FightSettlementItem
        // component, the 'as' cast leaves Viewer null.
        this.ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_FightSettlementItem)) as V_FightSettlementItem;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }
}
