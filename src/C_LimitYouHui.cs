/*
 * Builds the LimitYouHui screen. It creates the M_LimitYouHui model component and links it back to
 * this controller, then builds the V_LimitYouHui view and hands it to the model. Only then does it
 * call init, which needs both links. Destroy lets the model unregister its events before the base
 * teardown runs.
 */
using UnityEngine;

public class C_LimitYouHui : ControlBase {
    public M_LimitYouHui Modeler;

    public V_LimitYouHui Viewer;

    public C_LimitYouHui() {
    }

    public override void Build() {
        this.name = "LimitYouHui";
        this.buildModel();
        this.buildView();
        this.Modeler.init();
    }

    private void buildModel() {
        this.BuildModel(typeof(M_LimitYouHui));
        this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_LimitYouHui)) as M_LimitYouHui;
        this.Modeler.Controler = this;
    }

    private void buildView() {
        this.BuildView("V_LimitYouHui");
        this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_LimitYouHui)) as V_LimitYouHui;
        this.Modeler.Viewer = this.Viewer;
    }

    public override void Destroy() {
        this.Modeler.Destroy();
        base.Destroy();
    }
}
