/*
 * Controller for one entry inside a list. The caller passes in an already created view object and
 * a parent transform. The controller builds the model under that parent, links the view to it and
 * then forwards hero data through SetInfo.
 */
using UnityEngine;

public class C_ChangeHeroItem : ControlBase {
	
	public V_ChangeHeroItem Viewer;
	public M_ChangeHeroItem Modeler;
	
	public C_ChangeHeroItem () {
		
	}
	
	/// <summary>
	/// Unlike the screen controllers, nothing is loaded here: _viewer must already carry a
	/// V_ChangeHeroItem component.
	/// </summary>
	public void Build(GameObject _viewer, Transform _parent) {
		this.name = "ChangeHeroItem";
		
		//Model
		GameObject gameObject = this.BuildModel( typeof(M_ChangeHeroItem) );
		// Parenting the model object to _parent ties its place in the scene to the owning screen.
		gameObject.transform.parent = _parent;
		Modeler = this.ModelerGameObj.GetComponent( typeof(M_ChangeHeroItem) ) as M_ChangeHeroItem;
		Modeler.Controler = this;
		
		//View
		this.ViewerGameObj = _viewer;
		Viewer = (ViewerGameObj.GetComponent( typeof(V_ChangeHeroItem) ) as V_ChangeHeroItem);
		Modeler.Viewer = this.Viewer;
		
		Modeler.init ();
		
	}
	
	public override void Destroy () {
		Modeler.Destroy ();
		base.Destroy ();
	}

	/// <summary>
	/// Valid only after Build, because Modeler is null until then.
	/// </summary>
	public void SetInfo(Hero hero)
	{
		Modeler.SetInfo (hero);
	}
	
}
