using UnityEngine;

/// <summary>
/// Flies the sprite on this object from one position and scale to another over DurationTime
/// seconds, then hides it.
/// </summary>
public class PicFlyToAnima : MonoBehaviour
{
	public float DurationTime = 0.5f;

	private Vector3 FromPos, FromScale, ToPos, ToScale;
	private float Passed;
	private bool Playing;

	public void initAnima(Vector3 _FromPos, Vector3 _FromScale, Vector3 _ToPos, Vector3 _ToScale)
	{
		FromPos = _FromPos;
		FromScale = _FromScale;
		ToPos = _ToPos;
		ToScale = _ToScale;
		transform.localPosition = FromPos;
		transform.localScale = FromScale;
	}

	public void setPicName(string _Name)
	{
		GetComponent<UISprite>().spriteName = _Name;
	}

	public void playAnima()
	{
		Passed = 0f;
		Playing = true;
		gameObject.SetActive(true);
	}

	void Update()
	{
		if (!Playing) {
			return;
		}
		Passed += Time.deltaTime;
		float t = Mathf.Min(1f, Passed / DurationTime);
		transform.localPosition = Vector3.Lerp(FromPos, ToPos, t);
		transform.localScale = Vector3.Lerp(FromScale, ToScale, t);
		if (t >= 1f) {
			Playing = false;
			gameObject.SetActive(false);
		}
	}
}
