/*
 * Builds one points row from an existing view object, puts the model under _parent and initialises
 * it after linking; teardown calls the model's Destroy before base.Destroy.
 */
using UnityEngine;
using SimpleJSON;

//积分
public class C_GuildCopyPointItem : ControlBase
{
	public M_GuildCopyPointItem Modeler;
	public V_GuildCopyPointItem Viewer;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "C_GuildCopyPointItem";
		
		BuildModel ( typeof( M_GuildCopyPointItem ) );
        ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent< M_GuildCopyPointItem >();
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent< V_GuildCopyPointItem >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
		
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
