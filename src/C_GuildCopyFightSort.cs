/*
 * Attaches a model to a view object the caller already owns instead of loading a prefab, with the
 * model placed under _parent. init takes no data here, and teardown calls the model's Destroy
 * before base.Destroy.
 */
using UnityEngine;
using SimpleJSON;

//战斗结果（全部击碎）
public class C_GuildCopyFightSort : ControlBase
{
	public M_GuildCopyFightSort Modeler;
	public V_GuildCopyFightSort Viewer;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "C_GuildCopyFightSort";
		
		BuildModel ( typeof( M_GuildCopyFightSort ) );
        ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent< M_GuildCopyFightSort >();
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer; 
		Viewer = ViewerGameObj.GetComponent< V_GuildCopyFightSort >();
		Modeler.Viewer = Viewer;
		
		Modeler.init (  );
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
