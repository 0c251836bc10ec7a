/*
 * Binds the invitation model to a view object supplied by the caller, placing the model under
 * _parent, then calls init once Controler and Viewer are both set; Destroy runs the model's
 * cleanup first.
 */
using UnityEngine;
using SimpleJSON;

//邀请
public class C_GuildCopyInvitation : ControlBase
{
	public M_GuildCopyInvitation Modeler;
	public V_GuildCopyInvitation Viewer;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "C_GuildCopyItem";
		
		BuildModel ( typeof( M_GuildCopyInvitation ) );
        ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent< M_GuildCopyInvitation >();
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent< V_GuildCopyInvitation >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
