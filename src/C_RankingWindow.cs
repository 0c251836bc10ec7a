/*
 * Builds the ranking model right away but leaves the view for later: M_RankingWindow.setView calls
 * ShowView with the prefab it wants.
 */
using UnityEngine;

public class C_RankingWindow : ControlBase
{
    public V_RankingWindow Viewer = null;
    public M_RankingWindow Modeler = null;

    public C_RankingWindow() { }

    public override void Build()
    {
        this.name = "RankingWindow";

        this.BuildModel(typeof(M_RankingWindow));
        this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_RankingWindow)) as M_RankingWindow;
        this.Modeler.Controler = this;

        this.Modeler.init();
    }

    /// <summary>
    /// The prefab must carry a V_RankingWindow component, since that component is fetched and
    /// handed to the model.
    /// </summary>
    public void ShowView(string view)
    {
        this.BuildView(view);
        this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_RankingWindow)) as V_RankingWindow;
        this.Modeler.Viewer = this.Viewer;
    }

    /// <summary>
    /// The model's Destroy drops its event subscriptions before the base teardown runs.
    /// </summary>
    public override void Destroy()
    {
        this.Modeler.Destroy();

        base.Destroy();
    }
}
