/*
 * Creates one invite activity entry around a view the caller already owns. The model object goes
 * under _parent, and init runs after Controler and Viewer are both set.
 */
using UnityEngine;
using SimpleJSON;

//邀请活动
public class C_GuildCopyInviteMainItem : ControlBase
{
	public M_GuildCopyInviteMainItem Modeler;
	public V_GuildCopyInviteMainItem Viewer;
	
	public void Build(GameObject _viewer, Transform _parent)
	{

		name = "GuildCopyInviteMainItem";
		
		BuildModel ( typeof( M_GuildCopyInviteMainItem ) );
        ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent< M_GuildCopyInviteMainItem >();
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent< V_GuildCopyInviteMainItem >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
