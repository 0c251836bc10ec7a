/*
 * Fills a fight card's head sprite, name, win-streak label and health bar from values its caller
 * passes in.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class M_GuildCard : ModelBase
{
    public V_GuildCard Viewer;

    public C_GuildCard Controler;

    public M_GuildCard()
    {
    }

    public void init(JSONNode _json)
    {
        
    }

    public void attack()
    {
    }
    public void over()
    {
    }

    public void setIcon(string _name)
    {
        Viewer.HeadTexture.sprite  = SceneConfig.instance().LoadSprite("FightHead/" + _name , "Battle");
    }

    public void setName(string _name)
    {
        Viewer.Name.text = _name;
    }

    public void setBlood(float max, float cur)
    {
        // The bar is 104 px at full health; 50 of 200 gives 26.
        Viewer.BloodMc.width = Convert.ToInt32(104f * cur / max);
    }
    public void setRound(string round)
    {
        Viewer.WinRoundNum.text = "连胜次数:" + round;
    }

    public void Destroy()
    {
    }
}
