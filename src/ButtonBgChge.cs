/*
 * Makes a group of buttons act as tabs. Each click first gives every button the normal look, then
 * gives the clicked one the press atlas, sprite, colour, size and gradient. The label and picture
 * arrays are indexed by button position.
 */
using UnityEngine;

public class ButtonBgChge : MonoBehaviour
{
	public MVCEventTrigger[] AllBtns;
	public UILabel[] AllBtnTexts;


	public UISprite[] AllText_Pic;
	public bool isUseTextGradient;
	public UIAtlas NormalAtlas;
	public string NormalName;
	public Color NormalColor;
	public float NormalTextSize;

	public UIAtlas PressAtlas;
	public string PressName;
	public Color PressColor;
	public float PressTextSize;


	void Awake ()
	{
		initScript ();
	}

	public void initScript ()
	{
		for (int i=0; i<AllBtns.Length; i++) {
				// The button's index travels as the EventData name string, which on_AllBtns_click
				// parses back to an int.
				AllBtns [i].onClick.Add (new EventDelegate (this, "on_AllBtns_click", new EventData (this, i.ToString ())));
		}
	}

	// pressIndex为要切换的按钮索引
	public void chgeButtonState (int pressIndex)
	{
		for (int i=0; i<AllBtns.Length; i++) {
			AllBtns [i].GetComponent<UISprite> ().atlas = NormalAtlas;
			AllBtns [i].GetComponent<UISprite> ().spriteName = NormalName;
			AllBtns [i].GetComponent<UIButton> ().normalSprite = NormalName;
			// A normal button shows the press sprite while held; the selected button swaps this
			// and shows the normal sprite while held.
			AllBtns [i].GetComponent<UIButton> ().pressedSprite = PressName;


			if (AllBtnTexts != null && AllBtnTexts.Length > 0) {
				AllBtnTexts[i].color = NormalColor;
			}
				

			// Font size changes only when both sizes are above zero; the (int) cast truncates, so
			// 24.9 becomes 24.
			if (NormalTextSize > 0 && PressTextSize > 0) 
			{
				if (AllBtnTexts != null && AllBtnTexts.Length > 0) 
				{
					AllBtnTexts [i].fontSize = (int)NormalTextSize;
				}
			}
				
		
			if (AllText_Pic != null && AllText_Pic.Length > 0) {

				// The text size doubles as the picture's x and y scale, with z set to 0.
				AllText_Pic[i].transform.localScale=new Vector3(NormalTextSize,NormalTextSize,0);
			}
			if (isUseTextGradient) {
					
				// The gradient is cleared on every label here, and only the selected label's
				// gradient is turned back on below.
				foreach (UILabel l in AllBtnTexts)
					l.applyGradient = false;
				
			}
		}
		AllBtns [pressIndex].GetComponent<UISprite> ().atlas = PressAtlas;
		AllBtns [pressIndex].GetComponent<UISprite> ().spriteName = PressName;
		AllBtns [pressIndex].GetComponent<UIButton> ().normalSprite = PressName;
		AllBtns [pressIndex].GetComponent<UIButton> ().pressedSprite = NormalName;

		if (AllBtnTexts != null && AllBtnTexts.Length > 0) {
			AllBtnTexts[pressIndex].color = PressColor;
		}

		if (NormalTextSize > 0 && PressTextSize > 0) {
			if (AllBtnTexts != null && AllBtnTexts.Length > 0) {
				AllBtnTexts[pressIndex].fontSize = (int)(PressTextSize);
			}
		}
			
		if (AllText_Pic!=null&&AllText_Pic.Length>0) {
			
			AllText_Pic[pressIndex].transform.localScale=new Vector3(PressTextSize,PressTextSize,0);
		}
		
		if (isUseTextGradient) {
			AllBtnTexts [pressIndex].applyGradient = true;
		}
	}

	private void on_AllBtns_click (EventData e)
	{
		int index = System.Convert.ToInt32 (e.Name);
		chgeButtonState (index);
	}
}
