/*
 * Creates the FightSettlement model and prefab view, gives the model references to this controller
 * and to the view, and then initialises the model.
 */
using UnityEngine;

public class C_FightSettlement : ControlBase
{
    public V_FightSettlement Viewer;
    public M_FightSettlement Modeler;
    public override void Build()
    {
        this.name = "FightSettlement";
        BuildModel(typeof(M_FightSettlement));
        Modeler = ModelerGameObj.GetComponent(typeof(M_FightSettlement)) as M_FightSettlement;
        Modeler.Controler = this;
        BuildView("V_FightSettlement");
        Viewer = ViewerGameObj.GetComponent(typeof(V_FightSettlement)) as V_FightSettlement;
        Modeler.Viewer = Viewer;
        // This runs only after the model holds both the controller and the view references.
        Modeler.init();
    }
}
