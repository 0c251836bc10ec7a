/// <summary>
/// 每日活动副本.
/// </summary>
using UnityEngine;

public class C_ActivityCopy : ControlBase
{
	public V_ActivityCopy Viewer;
	public M_ActivityCopy Modeler;
	
	/// <summary>
	/// Adopts an existing view object instead of building one, parents the new model under _parent,
	/// and sets Controler and Viewer on the model before init so it sees both.
	/// </summary>
	public void Build(GameObject _viewer, Transform _parent)
	{
		this.name = "ActivityCopy";			
		GameObject _model = BuildModel(typeof(M_ActivityCopy));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_ActivityCopy)) as M_ActivityCopy;
		Modeler.Controler = this;
		
		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_ActivityCopy)) as V_ActivityCopy;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
