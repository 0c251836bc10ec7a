/*
 * Creates one invitation entry by attaching a model to a caller-owned view object, with the model
 * placed under _parent. init runs after both links exist, and Destroy calls the model's Destroy
 * before base.Destroy.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildCopyInvitationItem : ControlBase
{
	public M_GuildCopyInvitationItem Modeler;
	public V_GuildCopyInvitationItem Viewer;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "C_GuildCopyInvitationItem";
		
		BuildModel ( typeof( M_GuildCopyInvitationItem ) );
        ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent< M_GuildCopyInvitationItem >();
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent< V_GuildCopyInvitationItem >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
