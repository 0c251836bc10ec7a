/*
 * Shows a fading loading overlay. Showing resets alpha to 0, replays the tween and schedules a tip
 * change after three seconds. Hiding deactivates the overlay, restores the first tip text and
 * cancels the pending change.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	public TweenAlpha LoadingTween;

	public UIWidget LoadingWidget;

	public UILabel LoadingTips;

	public void show_loading(){
		LoadingWidget.alpha = 0;
		LoadingTween.enabled = true;
		LoadingTween.Play ();
		gameObject.SetActive (true);
		Invoke ("change_tips",3f);
	}

	public void hide_loading(){
		gameObject.SetActive (false);
		LoadingTips.text = SceneConfig.instance ()._root.getLanguageByCode (10562);
		CancelInvoke ("change_tips");
	}

	public void change_tips(){
		LoadingTips.text = SceneConfig.instance ()._root.getLanguageByCode (10563);
	}
}
