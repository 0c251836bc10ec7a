/*
 * Builds the equipment-info model and view, wires the controller and view into the model, then
 * runs init. Destroy releases the model before the base.
 */
using UnityEngine;

public class C_EquipInfo : ControlBase {
    public V_EquipInfo Viewer;//视图类
    public M_EquipInfo Modeler;//模型类

    public C_EquipInfo()
        : base() {
    }

    override public void Build() {
        this.name = "C_EquipInfo";
        this.BuildModel(typeof(M_EquipInfo));
        this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_EquipInfo)) as M_EquipInfo;
        this.Modeler.Controler = this;

        this.BuildView("V_EquipInfo");
        this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_EquipInfo)) as V_EquipInfo;
        // The model reaches the view only through this field, so init has to come after it is set.
        this.Modeler.Viewer = this.Viewer;

        this.Modeler.init();
    }

    public override void Destroy() {
        this.Modeler.Destroy();
        base.Destroy();
    }
}
