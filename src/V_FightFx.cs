/*
 * Fight effect view whose drop_tween moves and shrinks its parent transform.
 */
using UnityEngine;
using Holoville.HOTween;

public class V_FightFx : ViewBase
{
	public V_FightFx ()
	{
	}

	public void drop_tween()
	{
		// Two linear 0.5 s tweens run together on the parent: one moves it to (-290, 547, 0) and
		// one scales it to 0.1, with z scaled to 0.
		HOTween.To(gameObject.transform.parent,0.5f,new TweenParms().Prop("localPosition",new Vector3(-290,547,0)).Ease(EaseType.Linear));
		HOTween.To(gameObject.transform.parent,0.5f,new TweenParms().Prop("localScale",new Vector3(0.1f,0.1f,0)).Ease(EaseType.Linear));
	}
}
