/*
 * Wraps a view object that already exists instead of building one, and puts the new model under
 * the given parent before linking the model to both.
 */
using SimpleJSON;
using UnityEngine;
public class C_NormalCopy:ControlBase
{
	public V_NormalCopy Viewer;
	public M_NormalCopy Modeler;

	public void Build(GameObject _viewer,Transform _parent)
	{
		name="NormalCopy";
		GameObject model_inc=BuildModel (typeof(M_NormalCopy));
		model_inc.transform.parent=_parent;
		Modeler=ModelerGameObj.GetComponent<M_NormalCopy>();
		Modeler.Controler=this;
		ViewerGameObj=_viewer;
		Viewer=ViewerGameObj.GetComponent<V_NormalCopy>();
		Modeler.Viewer=Viewer;
		Modeler.init ();
	}
}
