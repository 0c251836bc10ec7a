/*
 * Binds a model to a caller-supplied row view and parents the model under _parent. With no Destroy
 * override, teardown is ControlBase's own and the model's Destroy is not called from this class.
 */
using UnityEngine;
using SimpleJSON;

//全部击碎单个排
public class C_GuildCopyFightSortItem : ControlBase
{
	public M_GuildCopyFightSortItem Modeler;
	public V_GuildCopyFightSortItem Viewer;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "C_GuildCopyFightSortItem";
		
		BuildModel ( typeof( M_GuildCopyFightSortItem ) );
        ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent< M_GuildCopyFightSortItem >();
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent< V_GuildCopyFightSortItem >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
}
