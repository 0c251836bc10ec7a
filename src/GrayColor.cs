/*
 * Greys out or restores a set of UI elements. Awake records each label's original colours.
 * ChangeGrey switches buttons and triggers off and recolours labels, sprites and widgets.
 * ResetColor switches them back on and writes the recorded label colours back.
 */
using UnityEngine;

public class GrayColor : MonoBehaviour
{
	public UIWidget[] WidgetList;
	public UIButton[] ButtonList;
	public MVCEventTrigger[] MVCBtnList;
	public UILabel[] LabelList;
	public UISprite[] PicList;
	public bool ApplyGradient;
	public bool ApplyEffect;

	private Color[] LabelColors;
	private Color[] LabelGradienTopColors;
	private Color[] LabelGradienBottomColors;
	private Color[] LabelEffectColors;
	
	void Awake ()
	{
		// LabelList must be assigned before Awake, because its length sizes the saved colour
		// arrays.
		int count = LabelList.Length;
		LabelColors = new Color[count];
		LabelGradienTopColors = new Color[count];
		LabelGradienBottomColors = new Color[count];
		LabelEffectColors = new Color[count];
		UILabel l;
		for (int i=0; i<count; i++) {
			l = LabelList [i];
			// Only the colours that match the current flags are saved. ApplyGradient and
			// ApplyEffect should therefore not change between Awake and a reset, since the unsaved
			// arrays hold default colours.
			if (ApplyGradient) {
				LabelGradienTopColors [i] = l.gradientTop;
				LabelGradienBottomColors [i] = l.gradientBottom;
					
			} else {
				LabelColors [i] = l.color;
				if (ApplyEffect) {
					LabelEffectColors [i] = l.effectColor;
				}
						
				}
		}
	}
	
	public virtual void ChangeGrey ()
	{
		setColor (Color.blue, false);
	}
	
	/// <summary>
	/// The context menu entry lets a reset be run from the Inspector.
	/// </summary>
	[ContextMenu("Execute")]
	public void ResetColor ()
	{
		setColor (Color.white, true);
	}
	
	private void setColor (Color _spriteColor,  bool _buttonEnabled)
	{
		// Buttons, event triggers and their colliders are switched off when greying and on when
		// resetting. Greying then handles labels and sprites before widgets are tinted; resetting
		// restores them after.
		if (ButtonList != null) {
			for (int i=0; i<ButtonList.Length; i++) {
				UIButton b = ButtonList [i];
				// The component, its isEnabled state and any BoxCollider are all switched
				// together.
				b.enabled = _buttonEnabled;
				b.isEnabled = _buttonEnabled;
				if (b.GetComponent<BoxCollider> () != null) {
					b.GetComponent<BoxCollider> ().enabled = _buttonEnabled;
				}
			}
		}
		
		if (MVCBtnList != null ) {
			for (int i=0; i<MVCBtnList.Length; i++) {
				MVCEventTrigger b = MVCBtnList [i];
				b.enabled = _buttonEnabled;
				b.GetComponent<BoxCollider> ().enabled = _buttonEnabled;
			}
		}
		if (!_buttonEnabled) {
			if (LabelList != null ) {
				for (int i=0; i<LabelList.Length; i++) {
					UILabel l =LabelList[i];
					
					if (ApplyGradient) {
						l.gradientTop = Color.white;
						l.gradientBottom = Color.grey;

					} else {
						l.color = Color.grey;
						if (ApplyEffect) {
							l.effectColor = Color.black;
						}
					
					}
				}
			}

			if (PicList!=null) {
				foreach(UISprite p in PicList)
				{
					p.color=Color.blue;
				}
				
			}
		}
		
		if (WidgetList != null) {
			for (int i=0; i<WidgetList.Length; i++) {
				UIWidget w = WidgetList [i];
				// Widgets take the passed colour directly: blue when greying, white when
				// resetting.
				w.color = _spriteColor;
				
			}
		}
		// Resetting restores labels and sprites.
		if (_buttonEnabled) {
			if (LabelList != null) {
				for (int i=0; i<LabelList.Length; i++) {
					UILabel l = LabelList [i];
					if (ApplyGradient) {
						l.gradientTop = LabelGradienTopColors [i];
						l.gradientBottom = LabelGradienBottomColors [i];
					} else {
						// Label i gets back the colour saved at index i, so the list order must
						// not change after Awake.
						l.color = LabelColors [i];
						if (ApplyEffect) {
							l.effectColor = LabelEffectColors [i];
						}
						
					}
				}
			}
			if (PicList != null && PicList!=null) {
				foreach(UISprite p in PicList)
				{
					p.color=Color.white;
				}
			}
		}
	}
	
}
