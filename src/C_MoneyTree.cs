/*
 * Builds the money tree screen: it creates the model component, links it to this controller,
 * builds the view, gives the model the view, and only then calls init.
 */
using SimpleJSON;

public class C_MoneyTree : ControlBase
{
	public V_MoneyTree Viewer;
	public M_MoneyTree Modeler;
	
	public C_MoneyTree()
	{
	}
	
	#region implemented abstract members of ControlBase
	
	public override void Build ()
	{
		name="MoneyTree";
		BuildModel(typeof(M_MoneyTree));
		Modeler=ModelerGameObj.GetComponent(typeof(M_MoneyTree)) as M_MoneyTree;
		Modeler.Controler=this;

		BuildView("V_MoneyTree");
		Viewer=ViewerGameObj.GetComponent(typeof(V_MoneyTree)) as V_MoneyTree;
		Modeler.Viewer=Viewer;

		Modeler.init();
	}
	
	#endregion
}
