using UnityEngine;

/// <summary>
/// Counts the UILabel on this object from one number to another over DurationTime seconds.
/// </summary>
public class NumberChangeAnima : MonoBehaviour
{
	public float DurationTime = 1f;

	private int From;
	private int To;
	private float Passed;
	private bool Playing;

	public void setInfo(int _From, int _To)
	{
		From = _From;
		To = _To;
		Passed = 0f;
		Playing = true;
		show(From);
	}

	public void resetState(string _Text)
	{
		Playing = false;
		GetComponent<UILabel>().text = _Text;
	}

	void Update()
	{
		if (!Playing) {
			return;
		}
		Passed += Time.deltaTime;
		if (Passed >= DurationTime) {
			Playing = false;
			show(To);
		} else {
			show(Mathf.RoundToInt(Mathf.Lerp(From, To, Passed / DurationTime)));
		}
	}

	private void show(int _Value)
	{
		GetComponent<UILabel>().text = _Value.ToString();
	}
}
