/*
 * Pairs the guild creation model with its prefab view, initialising the model only after the view
 * is linked; teardown calls the model's Destroy first.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildCreate : ControlBase
{
	public M_GuildCreate Modeler;
	public V_GuildCreate Viewer;

	public override void Build()
	{
		name = "guildcreate";
		
		BuildModel ( typeof( M_GuildCreate ) );
		Modeler = ModelerGameObj.GetComponent< M_GuildCreate >();
		Modeler.Controler = this;
		
		BuildView( "V_GuildCreate" ); //加载视图
		Viewer = ViewerGameObj.GetComponent< V_GuildCreate >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();

		base.Destroy ();
	}
}
