/// <summary>
/// Sets up the RebelBoss screen by building the model, then the view, and giving the view to the
/// model. init is called last, once both links are set, and Destroy releases the model before the
/// base teardown.
/// </summary>
public class C_RebelBoss : ControlBase
{
	public M_RebelBoss Modeler = null;
	public V_RebelBoss Viewer = null;
	
	public C_RebelBoss ()
	{
		
	}

	public override void Build ()
	{
		this.name = "RebelBoss";
		
		this.buildModel ();
		this.buildView ();
		this.Modeler.init ();
		
	}
	
	private void buildModel ()
	{
		this.BuildModel (typeof(M_RebelBoss));
		this.Modeler = this.ModelerGameObj.GetComponent (typeof(M_RebelBoss)) as M_RebelBoss;
		this.Modeler.Controler = this;
	}
	private void buildView ()
	{
		this.BuildView ("V_RebelBoss");
		this.Viewer = this.ViewerGameObj.GetComponent (typeof(V_RebelBoss)) as V_RebelBoss;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy ()
	{
		this.Modeler.Destroy ();
		
		base.Destroy ();
	}
}
