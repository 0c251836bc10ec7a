/*
 * Wires the guild building model to its prefab view and initialises it; on teardown the model's
 * Destroy runs before base.Destroy.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildBuild : ControlBase
{
	public M_GuildBuild Modeler;
	public V_GuildBuild Viewer;

	public override void Build()
	{
		name = "C_GuildMain";
		
		BuildModel ( typeof( M_GuildBuild ) );
		Modeler = ModelerGameObj.GetComponent< M_GuildBuild >();
		Modeler.Controler = this;
		
		BuildView( "V_GuildBuild" ); //加载视图
		Viewer = ViewerGameObj.GetComponent< V_GuildBuild >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();

		base.Destroy ();
	}
}
