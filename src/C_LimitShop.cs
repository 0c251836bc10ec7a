/// <summary>
/// Builds the shop model and then its named view, links each to the other and to this controller,
/// and calls init last because init works through the view; Destroy runs the model's teardown
/// before the base one.
/// </summary>
public class C_LimitShop : ControlBase
{
	public V_LimitShop Viewer;
	public M_LimitShop Modeler;

	public C_LimitShop ()
	{
	}

	public override void Build ()
	{
		name = "LimitShop";
		BuildModel (typeof(M_LimitShop));
		Modeler = ModelerGameObj.GetComponent (typeof(M_LimitShop)) as M_LimitShop;
		Modeler.Controler = this;
		BuildView("V_LimitShop");
		Viewer = ViewerGameObj.GetComponent (typeof(V_LimitShop)) as V_LimitShop;
		Modeler.Viewer = Viewer;
		Modeler.init ();
	}

	public override void Destroy(){
		Modeler.Destroy ();
		base.Destroy ();
	}
}
