/// <summary>
/// Builds the RebelBoss_Found screen. The model comes first since buildView assigns the view to it,
/// and init is called once the model and view are linked. Destroy releases the model ahead of the
/// base teardown.
/// </summary>
public class C_RebelBoss_Found : ControlBase
{
	public M_RebelBoss_Found Modeler = null;
	public V_RebelBoss_Found Viewer = null;
	
	public C_RebelBoss_Found ()
	{
	}

	public override void Build ()
	{
		name = "RebelBoss_Found";
		
		this.buildModel ();
		this.buildView ();
		this.Modeler.init ();
		
	}
	
	private void buildModel ()
	{
		this.BuildModel (typeof(M_RebelBoss_Found));
		this.Modeler = this.ModelerGameObj.GetComponent (typeof(M_RebelBoss_Found)) as M_RebelBoss_Found;
		this.Modeler.Controler = this;
	}
	private void buildView ()
	{
		this.BuildView ("V_RebelBoss_Found");
		this.Viewer = this.ViewerGameObj.GetComponent (typeof(V_RebelBoss_Found)) as V_RebelBoss_Found;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy ()
	{
		this.Modeler.Destroy ();
		
		base.Destroy ();
	}
}
