/*
 * Wires up the hero-incoming screen. Build creates the model component, then the view, and links
 * each one to the model. Modeler.init runs last because it hooks a view button and sends the first
 * request. Destroy lets the model unregister before the base teardown.
 */
using SimpleJSON;
using UnityEngine;

public class C_HeroIncoming : ControlBase
{
    public  M_HeroIncoming Modeler;
    public  V_HeroIncoming Viewer;

    public override void  Build()
	{
	    name = "HeroIncoming";
        buildModel();
        buildView();

        Modeler.init();
	}

    private void buildModel()
    {
        BuildModel(typeof(M_HeroIncoming));
        Modeler = ModelerGameObj.GetComponent(typeof(M_HeroIncoming)) as M_HeroIncoming;
        Modeler.Controler = this;
    }

    private void buildView()
    {
        BuildView("V_HeroIncoming");
        Viewer = ViewerGameObj.GetComponent(typeof(V_HeroIncoming)) as V_HeroIncoming;

        Modeler.Viewer = Viewer;
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
