using UnityEngine;

/// <summary>
/// Builds the battle model; M_Battle calls create_view when a fight or story starts.
/// </summary>
public class C_Battle : ControlBase
{
	public V_Battle Viewer;
	public M_Battle Modeler;
	
	public override void Build()
	{
		name = "Battle";
		BuildModel(typeof(M_Battle));
		Modeler = ModelerGameObj.GetComponent(typeof(M_Battle)) as M_Battle;
		Modeler.Controler = this;
		Modeler.init();
	}
	
	public void create_view()
	{
		BuildView("V_Battle");
		Viewer = ViewerGameObj.GetComponent(typeof(V_Battle)) as V_Battle;
		Modeler.Viewer = Viewer;
	}

	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}
