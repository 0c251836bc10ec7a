/*
 * Creates the lottery model and view through the base build helpers, links the model to this
 * controller and the view, then calls init only after both links are set.
 */
using UnityEngine;


public class C_LimitLottery : ControlBase
{
	public V_LimitLottery Viewer;
	public M_LimitLottery Modeler;
	
	public override void Build()
	{
		this.name = "LimitLottery";
		
		BuildModel(typeof(M_LimitLottery));
		Modeler = ModelerGameObj.GetComponent(typeof(M_LimitLottery)) as M_LimitLottery;
		Modeler.Controler = this;
		
		BuildView("V_LimitLottery");
		Viewer = ViewerGameObj.GetComponent(typeof(V_LimitLottery)) as V_LimitLottery;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
	public override void Destroy()
	{
        Modeler.Destroy();
        base.Destroy();
	}
}
