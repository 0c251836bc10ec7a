/*
 * Holds a fight card's inspector references (portrait, highlight, buff, power, blood bar, frame
 * and name panels) and small methods that switch the head highlight, reset the head transform and
 * play the idle clip.
 */
using UnityEngine;

public class V_FightCard : ViewBase
{	
	public SpriteRenderer HeadTexture;
	public SpriteRenderer HeadHighLightTexture;
	public UITexture BackGoundTexture;
	public Transform BuffMc;
	public Transform[] PowerMc;
	public Transform PowerPicMc;
	public Transform PowerWordMc;
	public Transform PowerNum;
	public UILabel PowerNumLabel;
	public UISprite Blood;
	public Transform KuanMc;
	public UISprite KuanShape;
	public SpriteRenderer KuanTexture;
	public Transform HeadMc;
	public Transform HeadHighLightMc;
	public Transform[] WaveBg;

	public UIPanel CardStatusPanel;
	public UIPanel NamePanel;
	public UIPanel CardBgPanel;
	public UILabel NameLabel;
	
	public virtual void set_red()
	{
		set_color(1, 0, 0, 1);
	}
	
	public virtual void set_white()
	{
		set_color(1, 1, 1, 1);
	}
	
	public virtual void set_grey()
	{
		set_color(0, 0, 1, 1);
	}
	
	void set_color(float r,float g,float b,float a)
	{
	}
	
	public virtual void set_original()
	{
		// Puts the head back at the origin at unit scale with the highlight hidden.
		HeadHighLightMc.active = false;
		HeadMc.localPosition = new Vector3(0,0,0);
		HeadMc.localScale = new Vector3(1,1,1);
	}
	
	public virtual void set_highlight_on()
	{
		HeadHighLightMc.active = true;
	}
	
	public virtual void set_highlight_off()
	{		
		HeadHighLightMc.active = false;
	}
	
	public virtual void set_to_idle()
	{		
		// Uses the GameObject's legacy animation component, which must have a clip named "idle".
		animation.Play("idle");
	}
}
