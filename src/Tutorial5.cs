/*
 * Sets child tweener durations from the current progress value: 0 gives 2 s, 0.5 gives 1.25 s and
 * 1 gives 0.5 s.
 */
using UnityEngine;
using SimpleJSON;

public class Tutorial5 : MonoBehaviour {
	public void SetDurationToCurrentProgress()
	{
		UITweener[] tweeners = GetComponentsInChildren<UITweener>();
		
		foreach (UITweener tw in tweeners)
		{
			tw.duration = Mathf.Lerp(2.0f, 0.5f, UIProgressBar.current.value);
		}
	}
}
