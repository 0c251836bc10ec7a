/// <summary>
/// Creates the model component and points it back at this controller, then builds the named view
/// and hands it to the model, and calls init last; Destroy runs the model's teardown before the
/// base cleanup.
/// </summary>
public class C_LimitTuanGou_Gift : ControlBase
{
	public M_LimitTuanGou_Gift Modeler;
	public V_LimitTuanGou_Gift Viewer;

	public C_LimitTuanGou_Gift ()
	{
	}

	public override void Build ()
	{
		name = "LimitTuanGou_Gift";
		buildModel ();
		buildView ();
		Modeler.init ();
	}

	private void buildModel ()
	{
		BuildModel (typeof(M_LimitTuanGou_Gift));
		Modeler = ModelerGameObj.GetComponent (typeof(M_LimitTuanGou_Gift)) as M_LimitTuanGou_Gift;
		Modeler.Controler = this;
	}

	private void buildView ()
	{
		BuildView ("V_LimitTuanGou_Gift");
		Viewer = ViewerGameObj.GetComponent (typeof(V_LimitTuanGou_Gift)) as V_LimitTuanGou_Gift;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
