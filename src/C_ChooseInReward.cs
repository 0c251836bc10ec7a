/*
 * Takes a view object made elsewhere instead of building one. It puts its model under the given
 * parent, links model and view, then calls init; Destroy runs the model's cleanup before the base
 * teardown.
 */
using UnityEngine;

public class C_ChooseInReward : ControlBase 
{
	public M_ChooseInReward Modeler;
	public V_ChooseInReward Viewer;

	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "ChooseInReward";
		GameObject modelGameObj = this.BuildModel(typeof(M_ChooseInReward));
		modelGameObj.transform.parent = _parent;
		Modeler = this.ModelerGameObj.GetComponent(typeof(M_ChooseInReward)) as M_ChooseInReward;
		Modeler.Controler = this;
		this.ViewerGameObj = _viewer;
		this.Viewer = this.ViewerGameObj.GetComponent(typeof(V_ChooseInReward)) as V_ChooseInReward;
		this.Modeler.Viewer = Viewer as V_ChooseInReward;
		this.Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		
		base.Destroy();
	}
}
