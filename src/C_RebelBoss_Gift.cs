/// <summary>
/// Builds the RebelBoss_Gift screen. The model is built before the view because buildView stores
/// the view on the model, and init follows once both exist. Destroy releases the model, then runs
/// the base teardown.
/// </summary>
public class C_RebelBoss_Gift : ControlBase
{
	public M_RebelBoss_Gift Modeler = null;
	public V_RebelBoss_Gift Viewer = null;
	
	public C_RebelBoss_Gift ()
	{
	}

	public override void Build ()
	{
		name = "RebelBoss_Gift";
		
		this.buildModel ();
		this.buildView ();
		this.Modeler.init ();
		
	}
	
	private void buildModel ()
	{
		this.BuildModel (typeof(M_RebelBoss_Gift));
		this.Modeler = this.ModelerGameObj.GetComponent (typeof(M_RebelBoss_Gift)) as M_RebelBoss_Gift;
		this.Modeler.Controler = this;
	}
	private void buildView ()
	{
		this.BuildView ("V_RebelBoss_Gift");
		this.Viewer = this.ViewerGameObj.GetComponent (typeof(V_RebelBoss_Gift)) as V_RebelBoss_Gift;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy ()
	{
		this.Modeler.Destroy ();
		
		base.Destroy ();
	}
}
