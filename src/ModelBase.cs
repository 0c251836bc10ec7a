using UnityEngine;

/// <summary>
/// Model side of a controller; these references are filled by ControlBase after creation.
/// </summary>
public class ModelBase : MonoBehaviour {
	public ViewBase Viewer; 
	public EventCenter Msger;
	public ControlBase Controler;
	
	public MainCore _root;
	
	public ModelBase ()
	{
	}
}
