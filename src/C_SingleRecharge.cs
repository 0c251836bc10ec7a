/// <summary>
/// Builds the single-recharge screen by creating M_SingleRecharge, loading V_SingleRecharge and
/// linking both to the model before starting it.
/// </summary>
public class C_SingleRecharge : ControlBase
{
	public V_SingleRecharge Viewer = null;
	public M_SingleRecharge Modeler = null;

	public C_SingleRecharge()
	{
	}

	public override void Build ()
	{
		this.name = "SingleRecharge";
		
		BuildModel(typeof(M_SingleRecharge));
		Modeler = this.ModelerGameObj.GetComponent (typeof(M_SingleRecharge)) as M_SingleRecharge;
		Modeler.Controler = this;
		
		BuildView("V_SingleRecharge");		
		Viewer = (this.ViewerGameObj.GetComponent (typeof(V_SingleRecharge)) as V_SingleRecharge);
		Modeler.Viewer = this.Viewer;

		// M_SingleRecharge.init sends the list request, and its reply writes into Viewer, so the
		// view has to be linked first.
		Modeler.init ();
	}

	public override void Destroy ()
	{
		Modeler.Destroy ();
		base.Destroy ();
	}
}
