/*
 * Equipment-info controller variant that loads the V_SuitEquipInfo prefab but reads a V_EquipInfo
 * component from it.
 */
using UnityEngine;

public class C_SuitEquipInfo : C_EquipInfo {
    /// <summary>
    /// These hide the inherited fields, so references typed as C_EquipInfo see the base fields
    /// instead.
    /// </summary>
    public V_EquipInfo Viewer;//视图类
    public M_EquipInfo Modeler;//模型类

    public C_SuitEquipInfo()
        : base() {
    }

    override public void Build() {
        this.name = "C_EquipInfo";
        this.BuildModel(typeof(M_EquipInfo));
        this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_EquipInfo)) as M_EquipInfo;
        this.Modeler.Controler = this;

        this.BuildView("V_SuitEquipInfo");
        this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_EquipInfo)) as V_EquipInfo;
        this.Modeler.Viewer = this.Viewer;

        this.Modeler.init();
    }

    public override void Destroy() {
        Modeler.Destroy();
        // Destroys both objects directly rather than calling base.Destroy.
        GameObject.Destroy(this.ViewerGameObj);
        GameObject.Destroy(this.ModelerGameObj);
    }
}
