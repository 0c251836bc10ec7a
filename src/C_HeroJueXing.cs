/*
 * Assembles this screen from its model and view. Build names the control, creates the model and
 * points it back here, creates the view and hands it to the model, then calls Modeler.init once
 * both exist. Destroy runs the model's cleanup before the base teardown.
 */
using SimpleJSON;
using UnityEngine;

public class C_HeroJueXing : ControlBase
{
    public  M_HeroJueXing Modeler;
    public  V_HeroJueXing Viewer;

    public override void  Build()
	{
	    name = "HeroJueXing";
        buildModel();
        buildView();

        Modeler.init();
	}

    private void buildModel()
    {
        BuildModel(typeof(M_HeroJueXing));
        Modeler = ModelerGameObj.GetComponent(typeof(M_HeroJueXing)) as M_HeroJueXing;
        Modeler.Controler = this;
    }

    private void buildView()
    {
        BuildView("V_HeroJueXing");
        Viewer = ViewerGameObj.GetComponent(typeof(V_HeroJueXing)) as V_HeroJueXing;

        Modeler.Viewer = Viewer;
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
