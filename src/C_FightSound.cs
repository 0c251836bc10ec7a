using UnityEngine;

/// <summary>
/// Fight sound effect; the view is built when the sound plays.
/// </summary>
public class C_FightSound : ControlBase
{
	public V_FightSound Viewer;
	public M_FightSound Modeler;
	
	public override void Build()
	{
		name = "FightSound";
		BuildModel(typeof(M_FightSound));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FightSound)) as M_FightSound;
		Modeler.Controler = this;
		Modeler.init();
	}
	
	public void create_view()
	{
		BuildView("V_FightSound");
		Viewer = ViewerGameObj.GetComponent(typeof(V_FightSound)) as V_FightSound;
		Modeler.Viewer = Viewer;
	}
}
