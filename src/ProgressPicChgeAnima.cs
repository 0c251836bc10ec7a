using UnityEngine;

/// <summary>
/// Changes the width of the widget on this object from one value to another over DurationTime
/// seconds.
/// </summary>
public class ProgressPicChgeAnima : MonoBehaviour
{
	public float DurationTime = 1f;

	private int From;
	private int To;
	private float Passed;
	private bool Playing;

	public void setInfo(int _From, int _To, bool _P2)
	{
		From = _From;
		To = _To;
		Passed = 0f;
		Playing = true;
		GetComponent<UIWidget>().width = From;
	}

	public void resetState(int _Width)
	{
		Playing = false;
		GetComponent<UIWidget>().width = _Width;
	}

	void Update()
	{
		if (!Playing) {
			return;
		}
		Passed += Time.deltaTime;
		if (Passed >= DurationTime) {
			Playing = false;
		}
		GetComponent<UIWidget>().width = Mathf.RoundToInt(Mathf.Lerp(From, To, Mathf.Min(1f, Passed / DurationTime)));
	}
}
