/// <summary>
/// Builds the RebelBoss_Boss screen. The model is created first because buildView writes the view
/// into it, and init runs only after both links are set. On Destroy the model is released before
/// the base class tears down.
/// </summary>
public class C_RebelBoss_Boss : ControlBase
{
	public M_RebelBoss_Boss Modeler = null;
	public V_RebelBoss_Boss Viewer = null;
	
	public C_RebelBoss_Boss ()
	{
	}

	public override void Build ()
	{
		this.name = "RebelBoss_Boss";
		
		this.buildModel ();
		this.buildView ();
		this.Modeler.init ();
		
	}
	
	private void buildModel ()
	{
		this.BuildModel (typeof(M_RebelBoss_Boss));
		this.Modeler = this.ModelerGameObj.GetComponent (typeof(M_RebelBoss_Boss)) as M_RebelBoss_Boss;
		this.Modeler.Controler = this;
	}
	private void buildView ()
	{
		this.BuildView ("V_RebelBoss_Boss");
		this.Viewer = this.ViewerGameObj.GetComponent (typeof(V_RebelBoss_Boss)) as V_RebelBoss_Boss;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy ()
	{
		this.Modeler.Destroy ();
		
		base.Destroy ();
	}
}
