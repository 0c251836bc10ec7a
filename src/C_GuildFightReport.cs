/*
 * Builds one fight report entry: the model goes under _parent, the view is loaded and kept, and
 * init gets the report JSON plus the flag for whether the report is shown.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildFightReport : ControlBase
{
	public M_GuildFightReport Modeler;
	public V_GuildFightReport Viewer;

	public void Build(Transform _parent, JSONNode _json, bool _isShowReport)
	{
		name = "C_GuildFightReport";
		
		BuildModel ( typeof( M_GuildFightReport ) );
		ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent< M_GuildFightReport >();
		Modeler.Controler = this;
		
		ViewerGameObj = BuildView( "V_GuildFightReport" ); //加载视图
		Viewer = ViewerGameObj.GetComponent< V_GuildFightReport >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ( _json, _isShowReport);
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
