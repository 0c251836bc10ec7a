/*
 * Floating system tip label. SetText makes the background 30 units taller than the text. Destroy
 * removes the whole GameObject.
 */
using UnityEngine;

public class SystemTips : MonoBehaviour {

	public TweenAlpha tween;
	public UILabel Tips;
	public UISprite Bg;
	public UIPanel panel;

	public void Destroy(){
		Destroy (gameObject);
	}

	public void SetText(string tips){
		Tips.text = tips;
		Bg.height = Tips.height + 30;
	}
}
