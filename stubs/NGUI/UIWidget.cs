// Stands in for NGUI's widgets (UIRect, UIWidget, sprites, textures, labels, panels, root, atlas): they keep their state.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public float relative, absolute;
		public void Set(float relative, float absolute) { this.relative = relative; this.absolute = absolute; }
	}

	public AnchorPoint bottomAnchor = new AnchorPoint();

	float mAlpha = 1f;
	public virtual float alpha { get { return mAlpha; } set { mAlpha = value; } }
	public void ResetAnchors() { }
}

public class UIWidget : UIRect
{
	public enum Pivot { Left, Center, Right }

	Color mColor = Color.white;
	Texture mTexture;
	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth;
	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;
	public virtual Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
	/// <summary>
	/// This stub leaves the size as it is, while NGUI resizes the widget to its texture's pixel
	/// size.
	/// </summary>
	public void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple }
	public enum Flip { Nothing, Horizontally }

	Type mType = Type.Simple;
	public virtual Type type { get { return mType; } set { mType = value; } }
	public Flip flip = Flip.Nothing;
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; }
}

public class UITexture : UIBasicSprite
{
}

public static class NGUIText
{
	public enum Alignment { Automatic, Right }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Outline }

	string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize = 16;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);

	// Every visible character counts as one font-size square; [..] colour codes print nothing.
	public Vector2 printedSize {
		get {
			int n = 0, longest = 0, lines = 1;
			for (int i = 0; i < mText.Length; i++) {
				char c = mText[i];
				if (c == '[') {
					int end = mText.IndexOf(']', i);
					if (end > i && end - i <= 7) { i = end; continue; }
				}
				if (c == '\n') { lines++; n = 0; continue; }
				if (++n > longest) longest = n;
			}
			return new Vector2(longest * fontSize, lines * fontSize);
		}
	}
}

public class UIPanel : UIRect
{
	public int depth;
	public int sortingOrder;
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;
	public void Refresh() { }
	/// <summary>
	/// This stub always gives zero, while NGUI returns the shift that keeps the given bounds inside
	/// the panel's clipping.
	/// </summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max) { return Vector3.zero; }
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
	public int activeHeight { get { return manualHeight; } }
}

public class UIAtlas : MonoBehaviour
{
}
