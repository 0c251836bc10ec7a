using UnityEngine;

/// <summary>
/// This example script can be used to adjust the color of the specified widget based on the value of the slider it's attached to.
/// </summary>

[AddComponentMenu("NGUI/Examples/Slider Colors")]
public class UISliderColors : MonoBehaviour
{
	public UISprite sprite;
	public Color[] colors = new Color[] { Color.red, Color.yellow, Color.green };

	UIProgressBar mBar;
	UIBasicSprite mSprite;

	void Start ()
	{
		mBar = GetComponent<UIProgressBar>();
		mSprite = GetComponent<UIBasicSprite>();
		Update();
	}

	void Update ()
	{
		if (sprite == null || colors.Length == 0) return;

		// Get the current value
		float val = (mBar != null) ? mBar.value : mSprite.fillAmount;

		// Adjust the sprite's color
		val *= (colors.Length - 1);

		// With three colours, a value of 0.75 scales to 1.5. That gives index 1, blending colours
		// 1 and 2 halfway.
		int index = Mathf.FloorToInt(val);
		Color c = colors[0];

		if (index >= 0)
		{
			if (index + 1 < colors.Length)
			{
				float f = val - index;
				c = Color.Lerp(colors[index], colors[index + 1], f);
			}
			else if (index < colors.Length)
			{
				// A value of exactly 1 lands on the last colour, with nothing to blend toward.
				c = colors[index];
			}
			else
			{
				c = colors[colors.Length - 1];
			}
		}

		// Keep the sprite's own alpha so only its hue follows the value.
		c.a = sprite.color.a;
		sprite.color = c;
	}
}
