/// <summary>
/// Creates the CopyPoint model and prefab view, links the model to this controller and to the view,
/// and then calls the model's init. Destroy tears down the model before the base cleanup runs.
/// </summary>
public class C_CopyPoint : ControlBase
{
    public V_CopyPoint Viewer;
    public M_CopyPoint Modeler;

    public override void Build()
    {
        this.name = "CopyPoint";
        BuildModel(typeof(M_CopyPoint));
        Modeler = ModelerGameObj.GetComponent(typeof(M_CopyPoint)) as M_CopyPoint;
        Modeler.Controler = this;
        BuildView("V_CopyPoint");
        Viewer = ViewerGameObj.GetComponent(typeof(V_CopyPoint)) as V_CopyPoint;
        Modeler.Viewer = Viewer;

        Modeler.init();
    }
    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }
}
