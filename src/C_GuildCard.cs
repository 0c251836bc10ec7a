/*
 * Creates one guild card under a given parent: the model object is reparented to _parent, the
 * object returned by BuildView is kept as the view, and the card's JSON goes to init.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuildCard : ControlBase
{
	public M_GuildCard Modeler;
	public V_GuildCard Viewer;

	public void Build(Transform _parent, JSONNode _json)
	{
		name = "M_GuildCard";
		
		BuildModel ( typeof( M_GuildCard ) );
        ModelerGameObj.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent< M_GuildCard >();
		Modeler.Controler = this;
		
		ViewerGameObj = BuildView( "V_GuildCard" ); //加载视图
		Viewer = ViewerGameObj.GetComponent< V_GuildCard >();
		Modeler.Viewer = Viewer;
		
		Modeler.init ( _json );
	}
	
	public override void Destroy()
	{
		Modeler.Destroy ();

		base.Destroy ();
	}
}
