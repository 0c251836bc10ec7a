/*
 * Builds the guild input dialog: model first, then the view from its prefab, then init once the
 * model holds both references; Destroy runs the model's cleanup before base.Destroy.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildInput : ControlBase
{
	public M_GuildInput Modeler;
	public V_GuildInput Viewer;

	public override void Build()
	{
		name = "C_GuildInput";
		
		BuildModel ( typeof( M_GuildInput ) );
		Modeler = ModelerGameObj.GetComponent ( typeof( M_GuildInput ) ) as M_GuildInput;
		Modeler.Controler = this;
		
		BuildView( "V_GuildInput" ); //加载视图
		Viewer = ViewerGameObj.GetComponent ( typeof( V_GuildInput ) ) as V_GuildInput;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();

		base.Destroy ();
	}
}
