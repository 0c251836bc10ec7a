/*
 * Builds and initialises the model at once but creates the view only when showView is called.
 * Destroy tears down the model before the base control.
 */
using UnityEngine;

public class C_NotEnoughTips : ControlBase {
	public V_NotEnoughTips Viewer;
	public M_NotEnoughTips Modeler;
	
	public C_NotEnoughTips()
	{
	}
	public override void Build()
	{
		name = "NotEnoughTips";
		BuildModel(typeof(M_NotEnoughTips));
		Modeler = ModelerGameObj.GetComponent(typeof(M_NotEnoughTips)) as M_NotEnoughTips;
		Modeler.Controler = this;
		//初始化model数据
		Modeler.init();
	}
	public void showView(){
		BuildView( "V_NotEnoughTips" );
		Viewer = ViewerGameObj.GetComponent(typeof(V_NotEnoughTips)) as V_NotEnoughTips;
		Modeler.Viewer = Viewer;
		//添加事件监听
		Modeler.addEventListener();
	}
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
