/*
 * Sets the UIRoot's manual height once, from the main camera's aspect, for a 640-unit width.
 */
using UnityEngine;

public class AutoFixCamera : MonoBehaviour {
	
	private Camera Cam;
	// Use this for initialization
	void Awake () {
		if (Cam==null)
		Cam = Camera.main;

      if (Cam)
        {
            // For 1080x1920 pixels this is ceil(1137.8) = 1138; results below 960 are raised to
            // 960.
            int h = Mathf.CeilToInt(640.0f * Cam.pixelHeight / Cam.pixelWidth);
            if (h < 960) h = 960;
            UIRoot root = this.GetComponent<UIRoot>();
            root.manualHeight = h;
        }
	}
}
