/// <summary>
/// Builds the RebelBoss_Invite screen. The model must exist before buildView, which hands it the
/// view, and init is called only after that link and the model's back-reference to this controller
/// are set. Destroy releases the model first.
/// </summary>
public class C_RebelBoss_Invite : ControlBase
{
	public M_RebelBoss_Invite Modeler = null;
	public V_RebelBoss_Invite Viewer = null;
	
	public C_RebelBoss_Invite ()
	{
	}

	public override void Build ()
	{
		this.name = "RebelBoss_Invite";
		
		this.buildModel ();
		this.buildView ();
		this.Modeler.init ();
		
	}
	
	private void buildModel ()
	{
		this.BuildModel (typeof(M_RebelBoss_Invite));
		this.Modeler = this.ModelerGameObj.GetComponent (typeof(M_RebelBoss_Invite)) as M_RebelBoss_Invite;
		this.Modeler.Controler = this;
	}
	private void buildView ()
	{
		this.BuildView ("V_RebelBoss_Invite");
		this.Viewer = this.ViewerGameObj.GetComponent (typeof(V_RebelBoss_Invite)) as V_RebelBoss_Invite;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy ()
	{
		this.Modeler.Destroy ();
		
		base.Destroy ();
	}
}
