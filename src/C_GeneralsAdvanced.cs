/*
 * Controller for the advanced-generals screen. Build creates the model, loads the
 * "V_GeneralsAdvanced" view and links the model to both, then calls init last so both links
 * already exist.
 */
using UnityEngine;

public class C_GeneralsAdvanced : ControlBase 
{
    public V_GeneralsAdvanced Viewer;//界面引用
    public M_GeneralsAdvanced Modeler;//数据引用

    public override void Build()
    {
		name = "GeneralsAdvanced";

        GameObject gb = BuildModel(typeof(M_GeneralsAdvanced));
        Modeler = ModelerGameObj.GetComponent(typeof(M_GeneralsAdvanced)) as M_GeneralsAdvanced;
        Modeler.Controler = this;

        BuildView("V_GeneralsAdvanced");
        Viewer = ViewerGameObj.GetComponent(typeof(V_GeneralsAdvanced)) as V_GeneralsAdvanced;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }

    public override void Destroy()
    {
        // Model teardown runs before the base cleanup.
        Modeler.Destroy();
        base.Destroy();
    }
}
