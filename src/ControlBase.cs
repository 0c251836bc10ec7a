/*
 * Builds and owns one view-model unit: a view prefab placed under the NGUI root, a model object
 * placed under the scene's model transform, and a message hub placed beneath the model.
 * Build(EventCenter) runs the steps in a fixed order: view, then model, then messenger. It then
 * wires the model to the view and to the messenger. show and hide toggle only the view, and
 * Destroy removes both objects.
 */
using System;

using UnityEngine;

public class ControlBase {
	public string name = "ControlBase";
	public ViewBase Viewer;
	public ModelBase Modeler;
	public GameObject ViewerGameObj;
	public GameObject ModelerGameObj;
	public MainCore _root;
	
	public ControlBase () {
		// _root is copied once here, so SceneConfig's _root must already be assigned; a later
		// reassignment is not seen by this controller.
		_root = SceneConfig.instance()._root;
	}
	
	public virtual void show () {
		if (ViewerGameObj != null) {
			ViewerGameObj.active = true;
		}
	}
	
	public virtual void hide () {
		if (ViewerGameObj != null) {
			ViewerGameObj.active = false;
		}
	}
	
	public virtual void Destroy () {
		if (ViewerGameObj != null) {
			UnityEngine.Object.Destroy(ViewerGameObj);
		}
		
		if (ModelerGameObj != null) {
			UnityEngine.Object.Destroy(ModelerGameObj);
		}
	}

	public virtual void Build ()
	{		
	}

	/// <summary>
	/// BuildMsger parents its object under ModelerGameObj, so BuildModel must run before it. The
	/// model's Viewer comes from the view's ViewBase component, which is null if the prefab has
	/// none.
	/// </summary>
	public virtual void Build (EventCenter _perDefinedMsger)
	{
		BuildView ("GameObject");
		BuildModel (typeof(ModelBase));
		
		EventCenter msger = BuildMsger (_perDefinedMsger);
		
		ModelBase _modeler = ModelerGameObj.GetComponent (typeof(ModelBase)) as ModelBase;
		_modeler.Viewer = ViewerGameObj.GetComponent (typeof(ViewBase)) as ViewBase;
		_modeler.Msger = msger;
	}
	
	public virtual GameObject BuildView (string _ViewName)
	{
		SceneConfig _sconf = SceneConfig.instance ();
		GameObject Viewer;
		// The config flag picks the folder, so "Login" loads "PrototypeView/Login" or
		// "View/Login". A missing path falls back to a fixed prefab inside Load.
		if (_root.Config ["IsPrototype"].AsBool) {
			Viewer = GameObject.Instantiate (_sconf.Load ("PrototypeView/" + _ViewName)) as GameObject;
		} else {
			Viewer = GameObject.Instantiate (_sconf.Load ("View/" + _ViewName)) as GameObject;
		}
        Transform trsViewer = Viewer.transform;

		// Renaming removes the "(Clone)" suffix that Instantiate adds.
		Viewer.name = _ViewName;
		trsViewer.parent = _sconf.NGUIRoot;
		trsViewer.localPosition = new Vector3 (0, 0, 0);
		trsViewer.localScale = new Vector3 (1, 1, 1);
		
		this.ViewerGameObj = Viewer;
        
		this.Viewer = ViewerGameObj.GetComponent (typeof(ViewBase)) as ViewBase;

		return Viewer;		
	}
	
	public virtual GameObject BuildModel (Type _ModelType)
	{		
		SceneConfig _sconf = SceneConfig.instance ();
		
		GameObject GameObj = new GameObject (this.name);
		
		// _ModelType must derive from ModelBase; otherwise the cast gives null and the next line
		// throws.
		this.Modeler = GameObj.AddComponent (_ModelType) as ModelBase;
		
		Modeler._root = _root;
		this.Modeler.Controler = this;
		GameObj.transform.parent = _sconf.Model;
		
		this.ModelerGameObj = GameObj;

		return GameObj;
	}


	public virtual EventCenter BuildMsger (EventCenter _perDefinedMsger)
	{

		GameObject Msg = new GameObject ("Msg");

		EventCenter msger;

		if (_perDefinedMsger == null) {
			msger = Msg.AddComponent ("EventCenter") as EventCenter;
		} else {
			msger = _perDefinedMsger;
		}
		// Because the messenger object is a child of the model object, destroying ModelerGameObj
		// removes it as well.
		Msg.transform.parent = this.ModelerGameObj.transform;
		
		return msger;
	}


}
