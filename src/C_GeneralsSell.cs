/*
 * Pairs the M_GeneralsSell model with the "V_GoodsSell" view. The model gets references to this
 * controller and the view before init runs, and is destroyed ahead of the base cleanup.
 */
using UnityEngine;

public class C_GeneralsSell : ControlBase 
{
    private V_GoodsSell Viewer;//界面引用
    private M_GeneralsSell Modeler;//数据引用

    public override void Build()
    {
        name = "C_EquipSell";

        BuildModel(typeof(M_GeneralsSell));
        Modeler = ModelerGameObj.GetComponent(typeof(M_GeneralsSell)) as M_GeneralsSell;
        Modeler.Controler = this;

        BuildView("V_GoodsSell");
        Viewer = ViewerGameObj.GetComponent(typeof(V_GoodsSell)) as V_GoodsSell;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }

}
