/// <summary>
/// Builds the model, then the view, through two private steps, and calls init only after both so
/// the model already holds its Viewer; Destroy tears down the model before the base cleanup.
/// </summary>
public class C_LimitTuanGou : ControlBase
{
	public M_LimitTuanGou Modeler;
	public V_LimitTuanGou Viewer;

	public C_LimitTuanGou ()
	{
	}

	public override void Build ()
	{
		name = "LimitTuanGou";
		buildModel ();
		buildView ();
		Modeler.init ();
	}

	private void buildModel ()
	{
		BuildModel (typeof(M_LimitTuanGou));
		Modeler = ModelerGameObj.GetComponent (typeof(M_LimitTuanGou)) as M_LimitTuanGou;
		Modeler.Controler = this;
	}

	private void buildView ()
	{
		BuildView ("V_LimitTuanGou");
		Viewer = ViewerGameObj.GetComponent (typeof(V_LimitTuanGou)) as V_LimitTuanGou;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
