/// <summary>
/// Builds the RebelBoss_Rank screen. The model is built first because buildView gives it the view,
/// and init comes last with both links in place. On Destroy the model is released before the base
/// class tears down.
/// </summary>
public class C_RebelBoss_Rank : ControlBase
{
	public M_RebelBoss_Rank Modeler = null;
	public V_RebelBoss_Rank Viewer = null;
	
	public C_RebelBoss_Rank ()
	{
	}

	public override void Build ()
	{
		this.name = "RebelBoss_Rank";
		
		this.buildModel ();
		this.buildView ();
		this.Modeler.init ();
		
	}
	
	private void buildModel ()
	{
		this.BuildModel (typeof(M_RebelBoss_Rank));
		this.Modeler = this.ModelerGameObj.GetComponent (typeof(M_RebelBoss_Rank)) as M_RebelBoss_Rank;
		this.Modeler.Controler = this;
	}
	private void buildView ()
	{
		this.BuildView ("V_RebelBoss_Rank");
		this.Viewer = this.ViewerGameObj.GetComponent (typeof(V_RebelBoss_Rank)) as V_RebelBoss_Rank;
		this.Modeler.Viewer = this.Viewer;
	}
	
	public override void Destroy ()
	{
		this.Modeler.Destroy ();
		
		base.Destroy ();
	}
}
