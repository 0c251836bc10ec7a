using UnityEngine;

/// <summary>
/// One fight effect. Its view, built when the effect runs, is the effect view named after the
/// effect.
/// </summary>
public class C_FightFx : ControlBase
{
	public V_FightFx Viewer;
	public M_FightFx Modeler;
	
	public override void Build()
	{
		name = "FightFx";
		BuildModel(typeof(M_FightFx));
		Modeler = ModelerGameObj.GetComponent(typeof(M_FightFx)) as M_FightFx;
		Modeler.Controler = this;
		Modeler.init();
	}
	
	public void create_view(string _FxName)
	{
		ViewerGameObj = GameObject.Instantiate(SceneConfig.instance().Load("View/V_FightFx")) as GameObject;
		ViewerGameObj.name = _FxName;
		ViewerGameObj.transform.parent = SceneConfig.instance().NGUIRoot;
		ViewerGameObj.transform.localScale = new Vector3(1, 1, 1);
		Viewer = ViewerGameObj.GetComponent(typeof(V_FightFx)) as V_FightFx;
		base.Viewer = Viewer;
		Modeler.Viewer = Viewer;
	}
}
