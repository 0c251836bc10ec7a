/*
 * Controller for equipment strengthening. Build calls buildModel and then buildView before init,
 * because the view step stores the viewer on the model that the first step fetched.
 */
using UnityEngine;

public class C_EquipStrength : ControlBase {
    public M_EquipStrength Modeler;
    public V_EquipStrength Viewer;
    public C_EquipStrength()
        : base() {
    }

    override public void Build() {
        this.name = "EquipStrength";
        this.buildModel();
        this.buildView();
        Modeler.init();
    }

    private void buildModel() {
        this.BuildModel(typeof(M_EquipStrength));
        this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_EquipStrength)) as M_EquipStrength;
        this.Modeler.Controler = this;
    }

    private void buildView() {
        BuildView("V_EquipStrength");
        // GetComponent returns null if the view object has no V_EquipStrength, and then
        // Modeler.Viewer is left null.
        Viewer = this.ViewerGameObj.GetComponent(typeof(V_EquipStrength)) as V_EquipStrength;
        this.Modeler.Viewer = this.Viewer;
    }

    public override void Destroy() {
        Modeler.Destroy();
        base.Destroy();
    }
}
