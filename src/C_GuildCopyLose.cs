/*
 * Shows a failure result: loads the view prefab, keeps the returned object, and passes the result
 * JSON to the model's init after the model and view are linked.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildCopyLose : ControlBase
{
	public M_GuildCopyLose Modeler;
	public V_GuildCopyLose Viewer;

	public void Build(JSONNode _json)
	{
		name = "C_GuildCopyLose";
		
		BuildModel ( typeof( M_GuildCopyLose ) );
		Modeler = ModelerGameObj.GetComponent< M_GuildCopyLose >();
		Modeler.Controler = this;
		
		ViewerGameObj = BuildView( "V_GuildCopyLose" ); //加载视图
		Viewer = ViewerGameObj.GetComponent< V_GuildCopyLose >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ( _json );
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
