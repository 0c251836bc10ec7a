/*
 * Updates the battle's top bar. round_text writes the round out of 15 into the first label. Each
 * drop_card call waits three seconds, then adds one to the card count shown in the second label
 * and pulses that label's size.
 */
using UnityEngine;
using System.Collections;
using System;

public class M_FightTop : ModelBase
{
    public V_FightTop Viewer;
    public C_FightTop Controler;

    /// <summary>
    /// Starts at 0; each drop_card_anim adds one.
    /// </summary>
    int CardTotal;

	/// <summary>
	/// 构造函数
	/// </summary>
    public virtual void init()
    {
        Controler.create_view();
    }

	/// <summary>
	/// 设置回合文本
	/// </summary>
	/// <param name="_RoundText">文本</param>
    public virtual void round_text(String _RoundText)
    {
        (Viewer.Map[0].GameObj.GetComponent("UILabel") as UILabel).text = _RoundText + "/15";
    }

	/// <summary>
	/// 掉落卡牌
	/// </summary>
    public virtual void drop_card()
    {
        // Each call starts its own coroutine, so several drops in a row each add one after their
        // own delay.
        StartCoroutine("drop_card_anim");
    }

    public System.Collections.IEnumerator drop_card_anim()
    {
        yield return new WaitForSeconds(3.0f);

        CardTotal++;
        (Viewer.Map[1].GameObj.GetComponent("UILabel") as UILabel).text = CardTotal.ToString();


        // The label's TweenScale grows from 1 to 1.5, waits 0.3 seconds, then shrinks back to 1.
        TweenScale NumTween = Viewer.Map[1].GameObj.GetComponent("TweenScale") as TweenScale;
        NumTween.from = new Vector3(1.0f,1.0f,1);
        NumTween.to = new Vector3(1.5f,1.5f,1);
        NumTween.Play();


        yield return new WaitForSeconds(0.3f);
        NumTween.from = new Vector3(1.5f, 1.5f, 1);
        NumTween.to = new Vector3(1f, 1f, 1);
        NumTween.Play();
    }
}
