using UnityEngine;

public class SortLayer : MonoBehaviour {
	public string SortLayerName;
	// Use this for initialization
	void Start () {
		// Applied once at start. Later changes to SortLayerName have no effect.
		renderer.sortingLayerName = SortLayerName;
	}
	

}
