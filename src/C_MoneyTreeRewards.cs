/*
 * Builds the money tree rewards screen in the same order: model, then view, then init once the
 * model holds both links. Destroy lets the model clean up before the base teardown runs.
 */
using SimpleJSON;

public class C_MoneyTreeRewards : ControlBase
{
	public V_MoneyTreeRewards Viewer;
	public M_MoneyTreeRewards Modeler;
	
	public C_MoneyTreeRewards()
	{
	}
	
	#region implemented abstract members of ControlBase
	
	public override void Build ()
	{
		name="MoneyTreeRewards";
		BuildModel(typeof(M_MoneyTreeRewards));
		Modeler=ModelerGameObj.GetComponent(typeof(M_MoneyTreeRewards)) as M_MoneyTreeRewards;
		Modeler.Controler=this;
		BuildView("V_MoneyTreeRewards");
		Viewer=ViewerGameObj.GetComponent(typeof(V_MoneyTreeRewards)) as V_MoneyTreeRewards;
		Modeler.Viewer=Viewer;
		Modeler.init();
	}

	public override void  Destroy ()
	{
		Modeler.Destroy();
		base.Destroy ();
	}
	#endregion
}
