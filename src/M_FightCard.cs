/*
 * Drives one battle card's display: head sprites, frame, name, health bar, power pips, sorting
 * layers and a set of buff effects keyed by effect name. init must run first because it creates
 * the Buff dictionary that the buff methods and Destroy depend on. A card registers itself in the
 * parent battle's CardList through set_location, and each head change appends to the parent's
 * LastOwnCardName. Buff effects are built through C_FightFx, placed under the card's BuffMc and
 * torn down through their own controllers.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class M_FightCard : ModelBase
{
    public M_Battle _parent;
    public V_FightCard Viewer;
    public C_FightCard Controler;
    public string CardType = "own";
    public string Id = string.Empty;
    public int Location = -1;
    public Dictionary<string, M_FightFx> Buff;
    public Vector3 OrPosition;
    public bool IsBoss;
    private bool IsNotShowPower;

    public M_FightCard()
        : base()
    {
    }

    public virtual void init()
    {
        Buff = new Dictionary<string, M_FightFx>();
        Controler.create_view();
    }

    public virtual void buff_fx_add(string fxName)
    {
        // Adding an effect name that is already present does nothing, so each name has at most one
        // live effect on the card.
        if (!Buff.ContainsKey(fxName))
        {
            C_FightFx _control = new C_FightFx();
            _control.Build();
            Buff[fxName] = _control.Modeler;
            Buff[fxName].Controler.create_view(fxName);
            Buff[fxName].Viewer.transform.parent = Viewer.BuffMc;
            Buff[fxName].Viewer.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    public virtual void buff_fx_delete(string fxName)
    {
        if (Buff.ContainsKey(fxName))
        {
            Buff[fxName].Controler.Destroy();
            Buff.Remove(fxName);
        }
    }

    /// <summary>
    /// Keeps only the effects whose key occurs somewhere inside fxNames and destroys the rest. With
    /// "poison,stun" the keys "stun" and "poi" both stay and "burn" goes. Keys are collected first
    /// and removed afterwards because a Dictionary can't be changed while it is being enumerated.
    /// </summary>
    public virtual void buff_fx_clear(string fxNames)
    {
        Dictionary<string, M_FightFx>.KeyCollection KeyCol = Buff.Keys;
        List<string> OverType = new List<string>();
        foreach (string keyname in KeyCol)
        {
            if (fxNames.IndexOf(keyname) == -1)
            {
                Buff[keyname].Controler.Destroy();
                OverType.Add(keyname);
            }
        }
        foreach (string keyname in OverType)
        {
            if (Buff.ContainsKey(keyname))
            {
                Buff.Remove(keyname);
            }
        }
    }

    public virtual void change_head(string _name)
    {
        // Each call appends the name plus a comma, so calls with "a" and then "b" leave the string
        // ending in "a,b,"; change_bighead appends in the same way.
        _parent.LastOwnCardName = _parent.LastOwnCardName + _name + ",";
        Viewer.HeadTexture.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _name, "Battle");
        Viewer.HeadHighLightTexture.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _name, "Battle");
    }
    public virtual void change_bighead(string _name)
    {
        IsBoss = true;
        _parent.LastOwnCardName = _parent.LastOwnCardName + _name + ",";
        Viewer.HeadTexture.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _name, "Battle");
        Viewer.HeadHighLightTexture.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _name, "Battle");
        change_boss_position();
    }
    public virtual void change_background(string _name)
    {
    }

    public virtual void play_animation(string _name)
    {
        Viewer.animation.Play(_name);
    }

    public virtual void set_location(int _i, Vector3 _v)
    {
        // If a card already holds this type and slot, this card destroys itself and is not added
        // to CardList, Location or OrPosition.
        if (_parent.get_card(CardType, _i) == null)
        {
            Location = _i;
            Viewer.transform.position = _v;
            OrPosition = _v;
            (_parent.CardList).Add(this);
        }
        else
        {
            Controler.Destroy();
        }
    }
    public virtual void change_boss_position()
    {
        // Slots above 2 move up 30 local units, and every other slot, including the unset -1,
        // moves down 30. The shifted world position is then saved to OrPosition, so reset_location
        // returns to the shifted spot.
        if (Location > 2)
        {
            Viewer.transform.localPosition = new Vector3(Viewer.transform.localPosition.x, Viewer.transform.localPosition.y + 30, Viewer.transform.localPosition.z);
        }
        else
        {
            Viewer.transform.localPosition = new Vector3(Viewer.transform.localPosition.x, Viewer.transform.localPosition.y - 30, Viewer.transform.localPosition.z);
        }
        OrPosition = Viewer.transform.position;
    }

    public virtual void reset_location()
    {
        Viewer.transform.position = OrPosition;
    }

    public virtual void set_type(string _l)
    {
        CardType = _l;
        if (CardType == "enemy")
        {
            Viewer.transform.parent = _parent.Viewer.EnemyContentMc;
        }
        else
        {
            Viewer.transform.parent = _parent.Viewer.ContentMc;
        }
    }

    public virtual void set_name(string _v)
    {
        Viewer.NameLabel.text = _v;
    }

    public virtual void set_blood(float _n)
    {
        // _n is a fraction of full health, so 0.75 gives width 75, tweened linearly over half a
        // second; Convert.ToInt32 rounds, so 0.756 gives 76.
        int _width = System.Convert.ToInt32(100 * _n);
        HOTween.To(Viewer.Blood, 0.5f, new TweenParms().Prop("width", _width).Ease(EaseType.Linear));
    }

    public virtual void set_cardshape(string _shape)
    {
        Viewer.KuanTexture.sprite = SceneConfig.instance().LoadSprite("Cards/" + _shape, "Battle");
    }

    public virtual void set_power(int _n)
    {
        // Repainting starts from all pips blue with the extra markers hidden, so a lower value set
        // after a higher one leaves nothing lit from before.
        hide_all_power();
        if (_n > 0&&!IsNotShowPower)
        {
            // Only four pips exist: _n of 6 lights all four and shows "[ff0000]+6", where the
            // bracket prefix is NGUI color markup that makes the label red.
            int _o = _n > 4 ? 4 : _n;
            for (int _i = 0; _i < _o; _i++)
            {
                Viewer.PowerMc[_i].gameObject.GetComponent<UISprite>().color = Color.white;
            }
            if (_n > 4)
            {
                Viewer.PowerNum.gameObject.SetActive(true);
                Viewer.PowerNumLabel.text = "[ff0000]+" + _n;
            }
            else
            {
                Viewer.PowerNum.gameObject.SetActive(false);
            }
        }
        // This check sits outside the IsNotShowPower guard, so the picture and word markers appear
        // for any _n of 4 or more.
        if (_n >= 4)
        {
            Viewer.PowerPicMc.active = true;
            Viewer.PowerWordMc.active = true;
        }
    }

    public virtual void set_scale(float _v)
    {
        Viewer.transform.localScale = new Vector3(_v, _v, 1);
    }

    private void hide_all_power()
    {
        // Indexes 0 to 3 are touched, so PowerMc must hold at least four entries.
        for (int _i = 0; _i < 4; _i++)
        {
            Viewer.PowerMc[_i].gameObject.GetComponent<UISprite>().color = Color.blue;
        }
        Viewer.PowerPicMc.active = false;
        Viewer.PowerWordMc.active = false;
        Viewer.PowerNum.gameObject.SetActive(false);
    }

    public virtual void layer_up()
    {
        // Status and name panels go to 8, head to 7 and frame to 6, which places this card above a
        // card at the layer_down values of 5, 3 and 0.
        Viewer.CardStatusPanel.sortingOrder = 8;
        Viewer.NamePanel.sortingOrder = 8;
        Viewer.HeadTexture.sortingOrder = 7;
        Viewer.KuanTexture.sortingOrder = 6;
    }

    public virtual void layer_down()
    {
        Viewer.CardStatusPanel.sortingOrder = 5;
        Viewer.NamePanel.sortingOrder = 5;

        Viewer.HeadTexture.sortingOrder = 3;
        Viewer.KuanTexture.sortingOrder = 0;
    }

    public virtual void Destroy()
    {
        // The keys are copied first because buff_fx_delete removes entries from Buff, which would
        // break enumeration of its live key collection.
        List<string> _l = new List<string>();
        Dictionary<string, M_FightFx>.KeyCollection _keys = Buff.Keys;
        foreach (string key in _keys)
        {
            _l.Add(key);
        }
        for (int _i = 0; _i < _l.Count; _i++)
        {
            buff_fx_delete(_l[_i]);
        }
    }

    public virtual void set_wavebg(int n)
    {
        // Only 0 is handled, which turns on WaveBg[0]; any other value changes nothing.
        switch (n)
        {
            case 0:
                {
                    Viewer.WaveBg[n].gameObject.SetActive(true);
                    return;
                }
        }
    }
}
