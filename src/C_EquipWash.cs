/*
 * Controller for equipment washing. It builds the model and gives it references back to itself and
 * to the view. Only after both links exist does it call init, and Destroy releases the model
 * before the base.
 */
using UnityEngine;

public class C_EquipWash : ControlBase {
    public M_EquipWash Modeler;//模型类
    public V_EquipWash Viewer;//视图类


    public C_EquipWash()
        : base() {
    }

    override public void Build() {
        this.name = "C_EquipWash";
        this.BuildModel(typeof(M_EquipWash));
        this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_EquipWash)) as M_EquipWash;
        this.Modeler.Controler = this;

        this.BuildView("V_EquipWash");
        this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_EquipWash)) as V_EquipWash;
        this.Modeler.Viewer = this.Viewer;

        this.Modeler.init();
    }

    public override void Destroy() {
        Modeler.Destroy();
        base.Destroy();
    }
}
