/// <summary>
/// 精英副本一关.
/// </summary>
using UnityEngine;

public class C_EliteCopy : ControlBase
{
	public V_EliteCopy			Viewer;
	public M_EliteCopy			Modeler;
	
	/// <summary>
	/// Adopts the given view object instead of building one, places the new model under _parent,
	/// and sets Controler and Viewer on the model before init is called.
	/// </summary>
	public void Build(GameObject _viewer, Transform _parent)
	{
		name = "EliteCopy";
		GameObject _model = BuildModel(typeof(M_EliteCopy));
		_model.transform.parent = _parent;
		Modeler = ModelerGameObj.GetComponent(typeof(M_EliteCopy)) as M_EliteCopy;
		Modeler.Controler = this;

		ViewerGameObj = _viewer;
		Viewer = ViewerGameObj.GetComponent(typeof(V_EliteCopy))as V_EliteCopy;
		Modeler.Viewer = Viewer;
		Modeler.init();
	}
}
