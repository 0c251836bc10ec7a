/*
 * Creates the score-exchange screen. The model is built first and linked back to this controller,
 * then the view is handed to the model, and init runs last since it attaches the view's return
 * button. Modeler.Destroy resets the game menu sorting order raised when the screen opened.
 */
using SimpleJSON;
using UnityEngine;
public class C_HeroScoreExchge : ControlBase
{
    public M_HeroScoreExchge Modeler;
    public V_HeroScoreExchge Viewer;

    public override void Build()
    {
        name = "HeroScoreExchge";
        buildModel();
        buildView();

        Modeler.init();
    }

    private void buildModel()
    {
        BuildModel(typeof(M_HeroScoreExchge));
        Modeler = ModelerGameObj.GetComponent(typeof(M_HeroScoreExchge)) as M_HeroScoreExchge;
        Modeler.Controler = this;
    }

    private void buildView()
    {
        BuildView("V_HeroScoreExchge");
        Viewer = ViewerGameObj.GetComponent(typeof(V_HeroScoreExchge)) as V_HeroScoreExchge;

        Modeler.Viewer = Viewer;
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
