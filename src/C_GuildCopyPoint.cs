/*
 * Attaches a points model to a view object owned by the caller, parenting the model under _parent,
 * then initialises it once both links exist; Destroy tears down the model first.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildCopyPoint : ControlBase
{
	public M_GuildCopyPoint Modeler;
	public V_GuildCopyPoint Viewer;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "C_GuildCopyPoint";
		
		BuildModel ( typeof( M_GuildCopyPoint ) );
        ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent< M_GuildCopyPoint >();
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent< V_GuildCopyPoint >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
