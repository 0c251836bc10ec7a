/*
 * Runs the detailed user panel. init binds the buttons, subscribes to the rename reply and
 * requests user data with 11-1. Each 11-1 reply replaces the panel's userinfo and repaints it. One
 * frame later it reloads the physical, endurance and fight-token countdowns, whose tick methods
 * request 11-1 again at zero. The Php_11_1 subscription is added before each request and dropped
 * when the reply arrives.
 */
using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;
    
public class M_UserInfo : ModelBase
{
	public V_UserInfo Viewer;
	public C_UserInfo Controler;
    
    /// <summary>
    /// Index [0] (next point) and [1] (full) seconds from each data array, reloaded on every reply
    /// and decremented by the matching tick method.
    /// </summary>
    int physicalNextTime =0;  
    int physicalFullTime=0;
    int enduranceNextTime=0;
    int enduranceFullTime=0;

    int fighttokenNextTime = 0;
    int fighttokenFullTime = 0;

    /// <summary>
    /// Php_11_1 also stores this node as root UserInfo, so Php_11_2's nickname change through root
    /// UserInfo shows up here while root still points to it.
    /// </summary>
    JSONNode m_userInfo;

    public M_UserInfo()
    {
    }
    
    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this,null)));        
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this,null)));

        // Both registrations share one handler and differ only in the bool it reads from e.Data to
        // show or hide the rename box.
        Viewer.OpenChangeNameBtn.onClick.Add(new EventDelegate(this, "on_open_hide_changeName", new EventData(this,null,true)));    
        Viewer.CloseChangeNameBtn.onClick.Add(new EventDelegate(this, "on_open_hide_changeName", new EventData(this,null,false)));
        Viewer.ChangeNameBtn.onClick.Add(new EventDelegate(this, "on_ChangeNameBtn_click", new EventData(this,null)));

        EventCenter.instance().asyn_add(this,"Php_11_2");
        send_to_Php_11_1();
    }

    public void Destroy()
    {
    	EventCenter.instance().remove(this,"Php_11_2");
    }
    
    public void on_CloseBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_UserInfo");
    }
    
    public void on_open_hide_changeName(EventData e)
    {
        bool _active=(bool)e.Data;
        Viewer.ChangeNameObj.SetActive(_active);
    }

    /// <summary>
    /// An empty name gets a tip (code 10517) and no request; otherwise 11-2 carries the nickname
    /// and Php_11_2 handles the reply.
    /// </summary>
    public void on_ChangeNameBtn_click(EventData e)
    {
        string _name=Viewer.ChangeName.value;
        if(_name.Equals(string.Empty))
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10517));
            return;
        }
        JSONNode _node = new JSONClass();
        _node["code"]="11-2";
        _node["data"]=new JSONClass();
        _node["data"]["nickname"]=_name;
        _root.NetProxyInc.send_to_socket_php(_node,true);  
    }
    
    void send_to_Php_11_1()
    {
        EventCenter.instance().asyn_add(this,"Php_11_1");
        JSONNode _node = new JSONClass();
        _node["code"]="11-1";
        _node["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(_node,true);
    }
    
    /// <summary>
    /// The subscription is dropped first; checkInvoke waits until the end of the frame before
    /// reloading the timers.
    /// </summary>
    public void Php_11_1(EventData e)
    {
        EventCenter.instance().remove (this,"Php_11_1");
        JSONNode _node=(e.Data as JSONNode)["content"];
        m_userInfo=_node["userinfo"];
        _root.FreeVIP=_node["freevip"];
        _root.UserInfo=m_userInfo;
        initInfo();
        
        StartCoroutine(checkInvoke());
    }
      
    /// <summary>
    /// Adds any returned items to the bag, updates the nickname and purse, repaints and hides the
    /// rename box.
    /// </summary>
    public void Php_11_2(EventData e)
    {
        JSONNode _node=(e.Data as JSONNode)["content"];
        
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10518));
        JSONArray mailRes=_node["itemlist"] as JSONArray;
        if(mailRes!=null)
		{
            _root.BagDataInc.analyseArrayDatas(mailRes,false);
		}
        _root.UserInfo["nickname"]=_node["userinfo"]["nickname"];
		_root.RefreshPurse(_node["purse"],false);

        initInfo();

        Viewer.ChangeNameObj.SetActive(false);
    }
    
    /// <summary>
    /// A running timer continues from these reloaded values, not its own count; the labels use
    /// index [2] as the max, e.g. 40 and 120 show 40/120.
    /// </summary>
    public IEnumerator checkInvoke()
    {
        yield return new WaitForEndOfFrame();
        
        physicalNextTime = m_userInfo["physicaldata"][0].AsInt;
        physicalFullTime = m_userInfo["physicaldata"][1].AsInt;
        enduranceNextTime = m_userInfo["endurancedata"][0].AsInt;
        enduranceFullTime = m_userInfo["endurancedata"][1].AsInt;
        fighttokenNextTime = m_userInfo["fighttokendata"][0].AsInt;
        fighttokenFullTime = m_userInfo["fighttokendata"][1].AsInt;
        
        setPhysicalCoolTime();
        setEnduranceCoolTime();
        setFighttokenCoolTime();

        
        Viewer.Physical.text= (string)m_userInfo["physical"] + "/" + (string)m_userInfo["physicaldata"][2];
        Viewer.Endurance.text=(string)m_userInfo["endurance"] + "/" + (string)m_userInfo["endurancedata"][2];
        Viewer.FightToken.text = (string)m_userInfo["fighttoken"] + "/" + (string)m_userInfo["fighttokendata"][2];
    }
    
    /// <summary>
    /// This CancelInvoke names no method, so it stops every Invoke on this component, the other two
    /// tickers included.
    /// </summary>
    private void setPhysicalCoolTime()
    {
        if(physicalNextTime>0 ||  physicalFullTime>0)
        {
            if(!IsInvoking("physicalRemainTime"))
                InvokeRepeating("physicalRemainTime",0,1);
        }
        else
        {
            if(IsInvoking("physicalRemainTime"))
                CancelInvoke();
        }
    }
    
    /// <summary>
    /// While full is positive both counters drop and the labels update; a next counter at 0 shows
    /// zeros and requests 11-1 on each tick until a reply reloads it, as does a full counter at 0.
    /// </summary>
    void physicalRemainTime()
    {
        if(physicalFullTime>0)
        {
            physicalFullTime--;
            if(physicalNextTime>0)
            {
                physicalNextTime--;
                Viewer.PhysicalNextTime.text=StringUtil.getFormatTime(physicalNextTime);
            }
            else if(physicalNextTime==0)
            {
                Viewer.PhysicalNextTime.text="00:00:00";
                send_to_Php_11_1();
            }
            Viewer.PhysicalFullTime.text=StringUtil.getFormatTime(physicalFullTime);
        }
        else if(physicalFullTime==0)
        {
            Viewer.PhysicalFullTime.text="00:00:00";
            send_to_Php_11_1();
        }
    }
    
    private void setEnduranceCoolTime()
    {
        if(enduranceNextTime>0 ||  enduranceFullTime>0)
        {
            if(!IsInvoking("enduranceRemainTime"))
                InvokeRepeating("enduranceRemainTime",0,1);
        }
        else
        {
            if(IsInvoking("enduranceRemainTime"))
                CancelInvoke();
        }
    }
    
    void enduranceRemainTime()
    {
        if(enduranceFullTime>0)
        {
            enduranceFullTime--;
            if(enduranceNextTime>0)
            {
                enduranceNextTime--;
                Viewer.EnduranceNextTime.text=StringUtil.getFormatTime(enduranceNextTime);
            }
            else if(enduranceNextTime==0)
            {
                Viewer.EnduranceNextTime.text="00:00:00";
                send_to_Php_11_1();
            }
            Viewer.EnduranceFullTime.text=StringUtil.getFormatTime(enduranceFullTime);
        }
        else if(enduranceFullTime==0)
        {
            Viewer.EnduranceFullTime.text="00:00:00";
            send_to_Php_11_1();
        }
    }

    /// <summary>
    /// Unlike the other two, this stops only its own ticker, by name.
    /// </summary>
    private void setFighttokenCoolTime()
    {
        if (fighttokenFullTime > 0 || fighttokenNextTime > 0)
        {
            if (!IsInvoking("fighttokenRemainTime"))
                InvokeRepeating("fighttokenRemainTime", 0, 1);
        }
        else
        {
            if (IsInvoking("fighttokenRemainTime"))
                CancelInvoke("fighttokenRemainTime");
        }
    }

    void fighttokenRemainTime()
    {
        if (fighttokenFullTime > 0)
        {
            fighttokenFullTime--;
            if (fighttokenNextTime > 0)
            {
                fighttokenNextTime--;
                Viewer.FightTokenNextTime.text = StringUtil.getFormatTime(fighttokenNextTime);
            }
            else if (fighttokenNextTime == 0)
            {
                Viewer.FightTokenNextTime.text = "00:00:00";
                send_to_Php_11_1();
            }
            Viewer.FightTokenFullTime.text = StringUtil.getFormatTime(fighttokenFullTime);
        }
        else if (fighttokenFullTime == 0)
        {
            Viewer.FightTokenFullTime.text = "00:00:00";
            send_to_Php_11_1();
        }
    }
    
    /// <summary>
    /// Max experience is the "maxexp" field from the reply, not a table lookup; the role hero's
    /// star color sets both the name color and the icon frame.
    /// </summary>
    private void initInfo()
    {
        int gender = m_userInfo["gender"].AsInt;
        int herosmallicon = gender==1?4:5;

		Hero _hero = _root.heroService.RoleHeroInfo;
		int stars = _hero.getColor ();

        Viewer.Icon.spriteName = HeroUtil.getUserIconSpriteName(gender);
		Viewer.IconBg.spriteName = HeroUtil.getEquipIconBgSprite(stars);
		Viewer.Name.text =_root.getTextColorByStars(stars)+(string)m_userInfo["nickname"];
        Viewer.UserId.text=(string)m_userInfo["uniqueid"];
        Viewer.Level.text=(string)m_userInfo["level"];
        Viewer.VipLevel.text=(string)m_userInfo["vip"];
        Viewer.Coin.text=(string)m_userInfo["copper"];
        Viewer.Gold.text=(string)m_userInfo["gold"];
        Viewer.HeroSoul.text=(string)m_userInfo["herosoul"];
        Viewer.JadeSoul.text=(string)m_userInfo["jadesoul"];
        Viewer.Power.text=(string)m_userInfo["strength"];
        Viewer.Reputation.text = (string)m_userInfo["reputation"];
        Viewer.Fightgeste.text = (string)m_userInfo["fightgeste"];
        Viewer.Prestige.text = (string)m_userInfo["prestige"];
        Viewer.Devote.text = (string)m_userInfo["teamworth"];

        
        
        float maxExp=m_userInfo["maxexp"].AsFloat;
        int exp=m_userInfo["exp"].AsInt;
        
        Viewer.Exp.text=exp+"/"+maxExp;        
        Viewer.ExpProgress.value = (float)exp/maxExp;
    }
    
}
