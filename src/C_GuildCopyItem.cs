/*
 * Wraps a caller-supplied item view with a new model placed under _parent, links the two, and
 * initialises the model; Destroy calls the model's cleanup before base.Destroy.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildCopyItem : ControlBase
{
	public M_GuildCopyItem Modeler;
	public V_GuildCopyItem Viewer; 

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "C_GuildCopyItem";
		
		BuildModel ( typeof( M_GuildCopyItem ) );
        ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent< M_GuildCopyItem >();
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent< V_GuildCopyItem >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
