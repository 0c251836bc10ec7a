/*
 * Sets up one fight playback entry: the model object goes under _parent, a view is loaded from its
 * prefab and kept, and the fight's JSON reaches the model through init, after both links are set.
 */
using UnityEngine;
using SimpleJSON;

//战斗回放
public class C_GuildCopyFight : ControlBase
{
	public M_GuildCopyFight Modeler;
	public V_GuildCopyFight Viewer;

	public void Build(Transform _parent, JSONNode _json)
	{
		name = "C_GuildCopyFight";
		
		BuildModel ( typeof( M_GuildCopyFight ) );
        ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent< M_GuildCopyFight >();
		Modeler.Controler = this;
		
		ViewerGameObj = BuildView( "V_GuildCopyFight" ); //加载视图
		Viewer = ViewerGameObj.GetComponent< V_GuildCopyFight >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ( _json );
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
