/*
 * Offers paid revives for fallen own heroes between battle stages. run places a revive button over
 * each own slot whose card has no health left, tagging it with the hero id found in the battle
 * report. Clicking a button stores that id and button and opens a confirm panel. OK registers this
 * object for "Php_17_7" and sends request "17-7" carrying the hero id, and the Php_17_7 handler
 * then adds 200 to the parent's EliteSliverCoin and removes the chosen button. Start battle
 * destroys the panel and advances the parent's DTS.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using SimpleJSON;

public class M_FightElitePanel : M_FightFx
{
    /// <summary>
    /// These three fields share names with fields of M_FightFx and hide them, so code that reaches
    /// this object as an M_FightFx sees the base fields, not these.
    /// </summary>
    public M_Battle _parent;
    public V_FightElitePanel Viewer;
    public C_FightElitePanel Controler;
    public V_Revive NowReviveButton;
    public List<V_Revive> ReviveList;
    public string NowSelectHeroId=string.Empty;

    public M_FightElitePanel()
        : base()
    {
    }

    public virtual void init()
    {
        Controler.create_view();
        // Hides the confirm panel before any button is wired; the handler ignores its argument, so
        // null is accepted.
        on_ConfirmPanelCancelBt_click(null);
        Viewer.ConfirmPanelOkBt.onClick.Add(new EventDelegate(this, "on_ConfirmPanelOkBt_click", new EventData(this, null)));
        Viewer.ConfirmPanelCancelBt.onClick.Add(new EventDelegate(this, "on_ConfirmPanelCancelBt_click", new EventData(this, null)));
        Viewer.ConfirmPanelCloseBt.onClick.Add(new EventDelegate(this, "on_ConfirmPanelCloseBt_click", new EventData(this, null)));
        Viewer.StartBattleBt.onClick.Add(new EventDelegate(this, "on_StartBattleBt_click", new EventData(this, null)));
    }

    public virtual void run()
    {
        create_revive();
    }

    public virtual void create_revive()
    {
        ReviveList = new List<V_Revive>();
        // Checks own slots 0 to 5 and adds a revive button only over heroes whose health is zero
        // or below.
        for (var i = 0; i < 6; i++)
        {
            if (is_card_live(i) == "die")
            {
                var obj = Instantiate(Viewer.RevivePreb) as Transform;
                obj.parent = Viewer.transform;
                obj.position = _parent.Viewer.LocationOwn[i].position;
                obj.localScale = new Vector3(1, 1, 1);
                var p = obj.GetComponent("V_Revive") as V_Revive;
                ReviveList.Add(p);
                // The EventData carries the button as sender and the hero id as name, which
                // on_ReviveBt_click reads back.
                p.ReviveBt.onClick.Add(new EventDelegate(this, "on_ReviveBt_click", new EventData(p, get_hero_id(i))));
            }
        }
    }

    public virtual string is_card_live(int i)
    {
        var data = _parent.get_card_json("own", i);
        if (data == null)
        {
            return "no card";
        }
        // Health of exactly zero counts as "die" here.
        if (data["health"].AsInt <= 0)
        {
            return "die";
        }

        return "live";
    }

    private string get_hero_id(int _site)
    {
        // Takes the first attacker entry whose site equals the slot; with no match the empty
        // string is returned, stored as NowSelectHeroId and later sent as hero_id.
        JSONNode _l = _parent.BattleData["content"]["reporter"]["allsoldiers"];
        foreach (JSONNode _n in _l.Childs)
        {
            if (_n["type"].Value == "attacker" && _n["site"].AsInt == _site)
            {
                return _n["hero_id"].Value;
            }
        }
        return string.Empty;
    }

    public virtual void on_ReviveBt_click(EventData _ED)
    {
        NowSelectHeroId = _ED.Name;
        NowReviveButton = _ED.Sender as V_Revive;
        Viewer.ConfirmPanel.active = true;
        Viewer.EliteSliverCoin.text = _root.getLanguageByCode(10023) + _parent.EliteSliverCoin.ToString() + _root.getLanguageByCode(10014);
    }

    public virtual void on_ConfirmPanelOkBt_click(EventData _ED)
    {
        // The panel closes right after the request is sent, without waiting for the reply.
        get_data_17_7();
        on_ConfirmPanelCancelBt_click(null);
    }

    public virtual void on_ConfirmPanelCancelBt_click(EventData _ED)
    {
        Viewer.ConfirmPanel.active = false;
    }

    public virtual void on_ConfirmPanelCloseBt_click(EventData _ED)
    {
        on_ConfirmPanelCancelBt_click(null);
    }

    public virtual void on_StartBattleBt_click(EventData _ED)
    {
        Controler.Destroy();
        _parent.DTS.next();
    }

    public virtual void Destroy()
    {
        EventCenter.instance().remove(this, "Php_17_7");
        // Buttons already destroyed by Php_17_7 compare equal to null under Unity's
        // destroyed-object check and are skipped.
        for (var i = 0; i < ReviveList.Count; i++)
        {
            if (ReviveList[i] != null)
            {
                Destroy(ReviveList[i].gameObject);
            }
        }
    }

    public virtual void get_data_17_7()
    {
        EventCenter.instance().asyn_add(this, "Php_17_7");
        get_battle_data_17_7();
    }

    public virtual void get_battle_data_17_7()
    {
        JSONNode _cJsonNode = new JSONClass();
        _cJsonNode["code"] = "17-7";
        _cJsonNode["data"] = new JSONClass();
        _cJsonNode["data"]["hero_id"] = NowSelectHeroId;
        _root.NetProxyInc.send_to_socket_php(_cJsonNode, true);
    }

    public virtual void Php_17_7(EventData _ED)
    {
        // NowReviveButton is read when the reply arrives, so if a second revive is chosen before
        // then, the later button is the one removed.
        _parent.EliteSliverCoin += 200;
        Destroy(NowReviveButton.gameObject);
    }
}
