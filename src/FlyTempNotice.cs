/*
 * Shows a tip placed 30 units lower per index, and destroys it once the label's TweenPosition
 * duration has elapsed.
 */
using UnityEngine;

public class FlyTempNotice:MonoBehaviour {
	public UILabel TipTxt;
	public void setInfo(string tips,int index=0){
		TipTxt.text = tips;

		transform.localPosition = new Vector3(0,-30*index,0);
		Invoke("destroyBySelf",TipTxt.GetComponent<TweenPosition>().duration);
	}
	private void destroyBySelf(){
		Destroy(this.gameObject);
	}
}
