/*
 * Turns a press release into a page-turn callback when the drag since the press passes the
 * threshold along the chosen axis.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/DragTurnPage")]
public class DragTurnPage : MonoBehaviour
{
	public ClickCallBack Click;
	public TurnPageCallBack TurnPage;
	public UIScrollView.Movement movement;
	//滑动多少距离可以翻页
	public float nextPageThreshold;

	void Start ()
	{
		// A negative Inspector value is made positive, and zero turns page turning off.
		nextPageThreshold=Mathf.Abs (nextPageThreshold);
	}

	void OnClick ()
	{	
		if (Click != null)
			Click ();
	}

	void OnPress (bool isPressed)
	{
		if (!isPressed) {
			checkNextPage ();
		}
	}

	void checkNextPage ()
	{
		if (nextPageThreshold > 0 && UICamera.currentTouch != null) {
			Vector2 vec2 = UICamera.currentTouch.totalDelta;
			float distance = 0;
			switch (movement) {
				case UIScrollView.Movement.Horizontal:
					distance = vec2.x;
					break;
				case UIScrollView.Movement.Vertical:
					distance = vec2.y;
					break;
				default:
					// Magnitude is never negative, so the other movement modes can only turn
					// forward.
					distance = vec2.magnitude;
					break;
			}
					
			//下一页
			if (Mathf.Abs (distance) > nextPageThreshold) {
								
				//下
				if (distance > nextPageThreshold) {
					// With a threshold of 50, a horizontal drag of 80 gives 1 and a drag of -80
					// gives -1.
					if (TurnPage != null)
						TurnPage (1);
				//上
				} else if (distance < -nextPageThreshold) {
					if (TurnPage != null)
						TurnPage (-1);
				}
			}
		}
	}

	public delegate void ClickCallBack ();

	public delegate void TurnPageCallBack (int rangePage);
}
