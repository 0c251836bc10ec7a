/*
 * Pairs the guild copy model with its prefab view and initialises it only after the view link is
 * set; teardown calls the model's Destroy before base.Destroy.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildCopy : ControlBase
{
	public M_GuildCopy Modeler;
	public V_GuildCopy Viewer;

	public override void Build()
	{
		name = "C_GuildCopy";
		
		BuildModel ( typeof( M_GuildCopy ) );
		Modeler = ModelerGameObj.GetComponent< M_GuildCopy >();
		Modeler.Controler = this;
		
		BuildView( "V_GuildCopy" ); //加载视图
		Viewer = ViewerGameObj.GetComponent< V_GuildCopy >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
