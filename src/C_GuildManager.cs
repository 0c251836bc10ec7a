/*
 * Pairs the guild management model with its prefab view and initialises the model after both links
 * are set; Destroy calls the model's cleanup first.
 */
using UnityEngine;
using SimpleJSON;
public class C_GuildManager : ControlBase
{
	public M_GuildManager Modeler;
	public V_GuildManager Viewer;

	public override void Build()
	{
		name = "C_GuildManager";
		
		BuildModel ( typeof( M_GuildManager ) );
		Modeler = ModelerGameObj.GetComponent ( typeof( M_GuildManager ) ) as M_GuildManager;
		Modeler.Controler = this;
		
		BuildView( "V_GuildManager" ); //加载视图
		Viewer = ViewerGameObj.GetComponent ( typeof( V_GuildManager ) ) as V_GuildManager;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();

		base.Destroy ();
	}
}
