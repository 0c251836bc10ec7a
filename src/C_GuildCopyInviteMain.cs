/*
 * Builds the invite main panel in two helper steps, model then view, and calls init last. Teardown
 * runs the model's Destroy before base.Destroy.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildCopyInviteMain : ControlBase
{
	public M_GuildCopyInviteMain    Modeler;
	public V_GuildCopyInviteMain	Viewer;
	
	public override void Build()
	{
		name = "GuildCopyInviteMain";
		
		// buildModel must come first, because buildView writes Modeler.Viewer and would fail on a
		// null Modeler.
		buildModel();
		buildView();
		
		Modeler.init ();
	}
	
	private void buildModel(){
		BuildModel ( typeof( M_GuildCopyInviteMain ) );
		Modeler = ModelerGameObj.GetComponent ( typeof( M_GuildCopyInviteMain ) ) as M_GuildCopyInviteMain;
		Modeler.Controler = this;
	}
	
	private void buildView(){
		BuildView( "GuildCopyInviteMain" ); //加载视图
		Viewer = ViewerGameObj.GetComponent ( typeof( V_GuildCopyInviteMain ) ) as V_GuildCopyInviteMain;
		Modeler.Viewer = Viewer;
	}
	
	public override void	Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
