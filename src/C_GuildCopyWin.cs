/*
 * Shows a success result: loads the view prefab, keeps the returned object, and hands the result
 * JSON to the model's init after model and view are linked.
 */
using UnityEngine;
using SimpleJSON;

//活动成功
public class C_GuildCopyWin : ControlBase
{
	public M_GuildCopyWin Modeler;
	public V_GuildCopyWin Viewer;

	public void Build(JSONNode _json)
	{
		name = "C_GuildCopyWin";
		
		BuildModel ( typeof( M_GuildCopyWin ) );
		Modeler = ModelerGameObj.GetComponent< M_GuildCopyWin >();
		Modeler.Controler = this;
		
		ViewerGameObj = BuildView( "V_GuildCopyWin" ); //加载视图
		Viewer = ViewerGameObj.GetComponent< V_GuildCopyWin >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ( _json );
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
