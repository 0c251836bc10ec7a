/// <summary>
/// Builds the RebelBoss_Shop screen. The model is made before the view since buildView stores the
/// view on it, and init runs after both links are set. Destroy releases the model, then calls the
/// base teardown.
/// </summary>
public class C_RebelBoss_Shop : ControlBase
{
	public M_RebelBoss_Shop Modeler = null;
	public V_RebelBoss_Shop Viewer = null;
	
	public C_RebelBoss_Shop ()
	{
	}

	public override void Build ()
	{
		this.name = "RebelBoss_Shop";
		
		this.buildModel ();
		this.buildView ();
		this.Modeler.init ();
		
	}
	
	private void buildModel ()
	{
		this.BuildModel (typeof(M_RebelBoss_Shop));
		this.Modeler = this.ModelerGameObj.GetComponent (typeof(M_RebelBoss_Shop)) as M_RebelBoss_Shop;
		this.Modeler.Controler = this;
	}
	private void buildView ()
	{
		this.BuildView ("V_RebelBoss_Shop");
		this.Viewer = this.ViewerGameObj.GetComponent (typeof(V_RebelBoss_Shop)) as V_RebelBoss_Shop;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy ()
	{
		this.Modeler.Destroy ();
		
		base.Destroy ();
	}
}
