/*
 * Shows one guild activity entry. setInfo fills the level, text, icon and a localized timestamp
 * from the item's JSON and keeps its user id; an icon click sends that id in a "CheckInfo" event
 * when it is positive.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class M_MoveItem : ModelBase
{
    /// <summary>
    /// 动态条目
    /// </summary>
    public V_MoveItem Viewer;
    public C_MoveItem Controler;
    public double _time;
    string user_id;

    public void init()
    {
        Viewer.iconBtn.onClick.Add(new EventDelegate(this, "on_iconBtn_click", new EventData(this, null)));
    }

    public void on_iconBtn_click(EventData e)
    {
        // int.Parse throws if setInfo has not run yet or if user_id is not numeric.
        if (int.Parse(user_id) > 0)
        {
            EventCenter.instance().asyn_send(this, "CheckInfo", user_id);
        }
    }


    public void setInfo(JSONNode itemData)
    {
        UIButton uiBtn = Viewer.iconBtn.GetComponent("UIButton") as UIButton;

        Viewer.level.text = (string)itemData["userinfo"]["level"] + string.Empty;
        Viewer.label.text = itemData["content"];
        user_id = itemData["userinfo"]["user_id"];
        _time = itemData["createtime"].AsDouble;

        string heroId = itemData["userinfo"]["hero_id"];

        var hero = _root.heroService.LoadSampleById(heroId);
       
        Viewer.icon.spriteName = HeroUtil.getUserIconSpriteName(itemData["userinfo"]["gender"].AsInt);

        uiBtn.normalSprite = HeroUtil.getUserIconSpriteName(itemData["userinfo"]["gender"].AsInt);
        
        DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        // "createtime" is read as Unix epoch seconds. Multiplying and dividing by 1000 cancel out,
        // so the value is only rounded (1.6 becomes 2). ToLocalTime treats this unspecified-kind
        // time as UTC.
        DateTime nowTime = dtStart.AddSeconds(Math.Round(_time * 1000 / 1000));
        nowTime = nowTime.ToLocalTime();
        string hourTime = nowTime.Hour.ToString();
        string minute = nowTime.Minute.ToString();
        string second = nowTime.Second.ToString();

        // Single digits get a leading zero, so 7 becomes "07".
        if (int.Parse(hourTime) < 10)
        {
            hourTime = "0" + hourTime;
        }
        if (int.Parse(minute) < 10)
        {
            minute = "0" + minute;
        }
        if (int.Parse(second) < 10)
        {
            second = "0" + second;
        }
        string time = nowTime.Year.ToString() + _root.getLanguageByCode(10252) + nowTime.Month.ToString() + _root.getLanguageByCode(10253) + nowTime.Day.ToString() + _root.getLanguageByCode(10254) + "  " + hourTime + ":" + minute + ":" + second;
        Viewer.timeLabel.text = time.ToString();

    }

}
