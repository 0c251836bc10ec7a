/*
 * Opens the recharge guide panel: the model is built first, the view is attached from its prefab
 * and handed to the model, and init runs last so it has both references.
 */
using UnityEngine;
using SimpleJSON;

public class C_GuideRecharge : ControlBase
{
	public V_GuideRecharge Viewer;
	public M_GuideRecharge Modeler;


	public override void Build()
	{
		name = "GuideRecharge";
		
		BuildModel ( typeof( M_GuideRecharge ) );
		Modeler = ModelerGameObj.GetComponent ( typeof( M_GuideRecharge ) ) as M_GuideRecharge;
		Modeler.Controler = this;
		
		BuildView( "V_GuideRecharge" ); //加载视图
		Viewer = ViewerGameObj.GetComponent ( typeof( V_GuideRecharge ) ) as V_GuideRecharge;
		Modeler.Viewer = Viewer;
		
		Modeler.init ();
	}
	
	
	public override void Destroy()
	{
		Modeler.Destroy ();
		
		base.Destroy ();
	}
}
