/*
 * Controller for one-key equipment refining. buildModel creates the model and points it back here,
 * buildView attaches the view to that model, and init runs last once both references are set.
 */
using UnityEngine;

public class C_EquipRefine_OneKey : ControlBase {
    public M_EquipRefine_OneKey Modeler;
    public V_EquipRefine_OneKey Viewer;
    public C_EquipRefine_OneKey()
        : base() {
    }

    override public void Build() {
        this.name = "EquipRefine_OneKey";
        this.buildModel();
        // buildView writes into the Modeler that buildModel fetched, so the two must run in this
        // order.
        this.buildView();
        Modeler.init();
    }

    private void buildModel() {
        this.BuildModel(typeof(M_EquipRefine_OneKey));
        this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_EquipRefine_OneKey)) as M_EquipRefine_OneKey;
        this.Modeler.Controler = this;
    }

    private void buildView() {
        this.BuildView("V_EquipRefine_OneKey");
        this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_EquipRefine_OneKey)) as V_EquipRefine_OneKey;
        this.Modeler.Viewer = this.Viewer;
    }

    public override void Destroy() {
        Modeler.Destroy();
        base.Destroy();
    }
}
