/*
 * Controller for one squad icon. It is built on a view object supplied by the caller, with its
 * model parented under a given transform. Calls for hero data and the selected border pass
 * straight through to the model.
 */
using UnityEngine;

    
public class C_SquadIconItem : ControlBase {
	
	public V_SquadIconItem Viewer;
	public M_SquadIconItem Modeler;
	
	public C_SquadIconItem () {
		
	}
	
	/// <summary>
	/// index goes only to Modeler.init, which receives it after the view is linked.
	/// </summary>
	public void Build(GameObject _viewer, Transform _parent, int index) {
		this.name = "SquadIconItem";
		
		//Model
		GameObject gameObject = this.BuildModel( typeof(M_SquadIconItem) );
		gameObject.transform.parent = _parent;
		Modeler = this.ModelerGameObj.GetComponent( typeof(M_SquadIconItem) ) as M_SquadIconItem;
		Modeler.Controler = this;
		
		//View
		this.ViewerGameObj = _viewer;
		Viewer = (ViewerGameObj.GetComponent( typeof(V_SquadIconItem) ) as V_SquadIconItem);
		Modeler.Viewer = this.Viewer;
		
		Modeler.init (index);
		
	}
	
	public override void Destroy () {
		Modeler.Destroy ();
		base.Destroy ();
	}

	/// <summary>
	/// Passes the hero and the state value to the model unchanged.
	/// </summary>
	public void SetInfo(Hero hero, int state)
	{
		Modeler.SetInfo (hero, state);
	}

	/// <summary>
	/// Passes _id unchanged to the model, which decides how the border is shown.
	/// </summary>
	public void SetSelectedBorder(int _id)
	{
		Modeler.SetSelectedBorder (_id);
	}
}
