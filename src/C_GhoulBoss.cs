/// <summary>
/// Builds the GhoulBoss screen as a model and a view that refer to each other. The model is made
/// first because buildView stores the view on it, and init runs only after both links exist.
/// Destroy releases the model before the base teardown.
/// </summary>
public class C_GhoulBoss : ControlBase
{
	public M_GhoulBoss Modeler = null;
	public V_GhoulBoss Viewer = null;
	
	public C_GhoulBoss ()
	{
		
	}

	public override void Build ()
	{
		this.name = "GhoulBoss";
		
		this.buildModel ();
		this.buildView ();
		this.Modeler.init ();
		
	}
	
	private void buildModel ()
	{
		this.BuildModel (typeof(M_GhoulBoss));
		this.Modeler = this.ModelerGameObj.GetComponent (typeof(M_GhoulBoss)) as M_GhoulBoss;
		this.Modeler.Controler = this;
	}
	private void buildView ()
	{
		this.BuildView ("V_GhoulBoss");
		this.Viewer = this.ViewerGameObj.GetComponent (typeof(V_GhoulBoss)) as V_GhoulBoss;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy ()
	{
		this.Modeler.Destroy ();
		
		base.Destroy ();
	}
}
