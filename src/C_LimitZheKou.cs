/*
 * Builds the limited-discount screen from a model and a view, then starts the model. buildModel
 * must run before buildView, since buildView writes the new view into Modeler.Viewer. init must
 * run after both, because it sends the first list request and the reply fills rows inside that
 * view.
 */
using UnityEngine;

public class C_LimitZheKou : ControlBase
{
    public M_LimitZheKou Modeler;
    public V_LimitZheKou Viewer;
    public C_LimitZheKou()
    {

    }

    public override void Build()
    {
        this.name = "LimitZheKou";
        this.buildModel();
        this.buildView();
        this.Modeler.init();
    }

    void buildModel()
    {
        this.BuildModel(typeof(M_LimitZheKou));
        this.Modeler = this.ModelerGameObj.GetComponent(typeof(M_LimitZheKou)) as M_LimitZheKou;
        this.Modeler.Controler = this;
    }

    void buildView()
    {
        this.BuildView("V_LimitZheKou");
        this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_LimitZheKou)) as V_LimitZheKou;
        this.Modeler.Viewer = this.Viewer;
    }

    /// <summary>
    /// The model is torn down first, which unregisters its 38-31 listener and destroys its rows,
    /// and only then is the base teardown run.
    /// </summary>
    public override void Destroy()
    {        
        this.Modeler.Destroy();
        base.Destroy();
    }
}
