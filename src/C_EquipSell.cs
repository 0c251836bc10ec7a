/*
 * Controller that pairs the equipment-sell model with the shared goods-sell view. It builds the
 * model first, hands it the controller and view, then calls init.
 */
using UnityEngine;

public class C_EquipSell : ControlBase {
    private V_GoodsSell Viewer;//视图类
    private M_EquipSell Modeler;//模型类

    public C_EquipSell()
        : base() {
    }

    override public void Build() {
        this.name = "C_EquipSell";
        this.BuildModel(typeof(M_EquipSell));
        this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_EquipSell)) as M_EquipSell;
        this.Modeler.Controler = this;

        // Both the view prefab and the component are V_GoodsSell, not a view made only for
        // equipment.
        this.BuildView("V_GoodsSell");
        this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_GoodsSell)) as V_GoodsSell;
        this.Modeler.Viewer = this.Viewer;

        this.Modeler.init();
    }

    public override void Destroy() {
        this.Modeler.Destroy();
        base.Destroy();
    }
}
