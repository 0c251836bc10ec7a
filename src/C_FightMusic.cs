using UnityEngine;

/// <summary>
/// Fight background music; the view is built when the music plays.
/// </summary>
public class C_FightMusic : ControlBase
{
	public V_FightMusic Viewer;
	public M_FightMusic Modeler;
	
	public override void Build()
	{
		name = "FightMusic";
		BuildModel(typeof(M_FightMusic));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FightMusic)) as M_FightMusic;
		Modeler.Controler = this;
		Modeler.init();
	}
	
	public void create_view()
	{
		BuildView("V_FightMusic");
		Viewer = ViewerGameObj.GetComponent(typeof(V_FightMusic)) as V_FightMusic;
		Modeler.Viewer = Viewer;
	}
}
