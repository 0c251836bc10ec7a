/*
 * Builds a read-only view of another player's squad from a server reply. initData parses the user
 * info and hero list, then fills the role portraits, the row of slot icons and the jiban panels.
 * lineupHeroList holds the heroes at positions 0–5, while lineupHeroList2 keeps every non-negative
 * position and feeds stats, jiban text and jiban icons. Selection flows through heroChanged into
 * setSelectHero, which fills the property panel and equipment, and into setSelectedBorder, which
 * updates each slot icon. init must run before initData, and Destroy releases the textures loaded
 * under the ViewOtherSquad group.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_ViewOtherSquad : ModelBase
{
    public V_Squad Viewer;
    public C_Squad Controler;
    /// <summary>
    /// Five jiban icons per side. Left icon i is built with position 6 + 2i and right icon i with 6
    /// + 2i + 1, the mapping that initJibanIcon reverses.
    /// </summary>
    private const int MAX_JIBAN_ICONS = 5;
    private const int JIBAN_ICON_INDEX = 6;
    private bool initFalg;
    private ArrayList iconList;
    
    private int selectHeroIndex;
    private int selectEquipIndex;
    private string _herobackId;
    public OnCloseCallBack confirm;
    private JSONNode userinfo;
    private JSONNode teaminfo;
    private JSONArray herolistdata;
    private List<Hero> lineupHeroList;
    private List<Hero> lineupHeroList2;
    private int dressId_icon = 0;
    private int gender = 0;
    private string heroId_icon;
    /// <summary>
    /// initIcon sets the entry for a slot position to 0 when a hero fills that slot.
    /// </summary>
    private int[] HeroIdArr = new int[] { -1, -1, -1, -1, -1, -1, -2 };
    private int lineUpNum;
    private List<SquadJibanTextItem> jibanTextItemList;
    /// <summary>
    /// Left icon i unlocks at jibanActiveLevelsL[i] and right icon i at jibanActiveLevelsR[i].
    /// Below that level, initJibanIcon passes true to initIcon.
    /// </summary>
    private int[] jibanActiveLevelsL = new int[] { 25, 40, 60, 70, 80 };
    private int[] jibanActiveLevelsR = new int[] { 30, 50, 65, 75, 85 };

    /// <summary>
    /// One background sprite per star tier, indexed by star - 1, so initHeroBg accepts stars 1 to
    /// 8.
    /// </summary>
    private string[] heroBg = new string[] { "01-6", "01-6", "01-8"
        , "01-7", "01-9", "01-9a", "01-9b", "01-9c" };

    #region "公共函数"
    public delegate void OnCloseCallBack();

    public void init()
    {
        initFalg = false;
        this.jibanTextItemList = new List<SquadJibanTextItem>();
        iconList = new ArrayList();
        this.lineupHeroList2 = new List<Hero>();
        this.lineupHeroList = new List<Hero>();
        Viewer.DoubtfulBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this,null)));
        Viewer.HeroInfoBtn.onClick.Add(new EventDelegate(this, "HeroInfoClick", new EventData(this, null)));
        Viewer.ZenSoulBtn.onClick.Add(new EventDelegate(this, "on_zenSoul_click", new EventData(this, null)));

        // Centering a portrait in the scroll view calls onFinished with that portrait's object.
        Viewer.CenterChild.onCenter = onFinished;

        // There are six equipment slots. setSelectHero puts equipment of category c at c - 1 and
        // treasures of category c at 6 - c.
        for (int i = 0; i < 6; i++)
        {
            Viewer.Equips[i].root = _root;
        }
        for (int i = 0; i < MAX_JIBAN_ICONS; i++)
        {
            Viewer.JibanIconsL[i].Build(this._root, JIBAN_ICON_INDEX + i * 2);
            Viewer.JibanIconsR[i].Build(this._root, JIBAN_ICON_INDEX + i * 2 + 1);
            Viewer.JibanIconsL[i].setViewOtherSquad(this);
            Viewer.JibanIconsR[i].setViewOtherSquad(this);
        }
    }

    public void Show()
    {
        Viewer.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs the optional callback first, then asks the controller to tear this view down.
    /// </summary>
    void on_close_click()
    {
        if (confirm != null)
        {
            confirm();
        }
        Controler.DestroyViewOtherSquad();
    }

    //移动中心被切换后调用
    void onFinished(GameObject obj)
    {
        // Portrait objects carry 1-based position names, so a child named "3" selects position 2.
        // A name that is not numeric makes int.Parse throw.
        int _Heroindex = int.Parse(obj.name)-1;
        if (_Heroindex == selectHeroIndex)
        {
            return;
        }
        // scroll is false because the scroll view has already centered this portrait.
        heroChanged(_Heroindex, false);
        initSquadIcons(_Heroindex);
    }

    /// <summary>
    /// Springs the slot icon row toward x = -3 - 110·step when its current x is below the case's
    /// threshold, and index 3 never moves it. Example: index 1 moves the row to -113 when x &lt;
    /// -3, and index 5 moves it to -223 when x &lt; 217.
    /// </summary>
    void initSquadIcons(int index)
    { 
        switch (index)
        {
            case 0:
            case 1:
            case 2:
                if (Viewer.IconGroup.transform.localPosition.x < -3-(index-1)*110)
                {
                    new Action(() =>
                    {
                        SpringPanel.Begin(Viewer.IconGroup.gameObject, new Vector3(-3 - index * 110, Viewer.IconGroup.transform.localPosition.y, 0), 100);
                    })();
                }
                break;
            case 3:
                break;
            case 4:
            case 5:
            case 6:
                if (Viewer.IconGroup.transform.localPosition.x < -3 + (index - 3) * 110)
                {
                    new Action(() =>
                    {
                        SpringPanel.Begin(Viewer.IconGroup.gameObject, new Vector3(-3 - (index-3) * 110, Viewer.IconGroup.transform.localPosition.y, 0), 100);
                    })();
                }
                break;
        }
    }

    void HeroInfoClick()
    {
        // Opens hero info in state 4 for the selected hero and hides this view. getHeroByIndex
        // gives null when no lineup hero has selectHeroIndex.
        C_HeroInfo _controler = new C_HeroInfo();
        _root.MVCManagerInc.add_control("C_HeroInfo", _controler);
        _controler.Modeler.setViewOthers(this);
        _controler.Modeler.SetInfo(getHeroByIndex(), 4);
        Viewer.gameObject.SetActive(false);
    }

    void on_zenSoul_click()
    {
        SceneConfig.instance().show_systemTips(StringUtil.maintenanceCode);
    }

    #endregion

    #region "功能函数"

    public void EquipInfo(Goods good)
    {
        // setSelectHero stores "-1" for an empty slot, so equipment taps there do nothing.
        if ("-1" == this._herobackId)
            return;

        // Type 11 opens treasure info, and a positive suit id opens suit equipment info. Anything
        // else opens plain equipment info. The last two also receive the viewed player's level and
        // this model.
        if (good.getType() == 11)
        {
            C_TreasureInfo _controler = new C_TreasureInfo();
            _root.MVCManagerInc.add_control("C_TreasureInfo", _controler);
            _controler.Modeler.setInfo(good, 9);

        }else if(0 < good.getSuit_id())
        {
            C_SuitEquipInfo _controler = new C_SuitEquipInfo();
            _root.MVCManagerInc.add_control("C_EquipInfo", _controler);
            _controler.Modeler.setViewOthers(this, this.userinfo["level"].AsInt);
            _controler.Modeler.SetInfo(good, 7);
        }
        else
        {
            C_EquipInfo _controler = new C_EquipInfo();
            _root.MVCManagerInc.add_control("C_EquipInfo", _controler);
            _controler.Modeler.setViewOthers(this, this.userinfo["level"].AsInt);
            _controler.Modeler.SetInfo(good, 7);
        }
        Viewer.gameObject.SetActive(false);
    }

    public void initData(JSONNode _data)
    {
        // A nonzero code is ignored, and the view stays as it was.
        int _code = _data["code"].AsInt;
        if (_code == 0)
        {
            JSONNode _content = _data["content"];
            userinfo = _content["userinfo"];
            herolistdata = _content["herolist"].AsArray;
            int _level = userinfo["level"].AsInt;
            foreach (JSONNode _hero in herolistdata)
            {
                int _position = _hero["position"].AsInt;
                Hero hero = _root.heroService.LoadSampleById((string)_hero["hero_id"]);
                hero.setBackData(_hero);
                // Negative positions are dropped. Positions 0–5 go to both lists, and higher ones
                // only to lineupHeroList2, so a hero at position 8 counts for jiban and stats but
                // gets no portrait.
                if (-1 < _position)
                {
                    this.lineupHeroList2.Add(hero);
                    if (_position < 6)
                    {
                        // The position-0 hero shows the player's nickname instead of its own name.
                        if (hero.getPosition() == 0)
                        {
                            hero.setName((string)userinfo["nickname"]);
                        }
                        this.lineupHeroList.Add(hero);
                    }
                }
            }
            string nickName = (string)userinfo["nickname"];
            string teamName = string.Empty;
            // The team name is read only when team_id is positive.
            if (0 < userinfo["team_id"].AsInt)
            {
                teamName = (string)_content["teaminfo"]["name"];
            }
            Viewer.OtherUserName.text = string.Format("[ffff00]{0}[ffffff]{1}",string.Empty,
                nickName, string.Empty == teamName ? string.Empty :"[" + teamName + "]");
            // Order matters here. initRoleIcon fills dressId_icon, gender and heroId_icon, which
            // initIcon then hands to each slot icon.
            initRoleIcon();
            initIcon(_level);
            initJibanIcon(_level);
        }
    }
    public void OnFetter()
    {
        // Springs the portrait scroll to the negated fetter panel position and shifts the panel 40
        // units right. It then selects slot 6, which hides the property panel without scrolling.
        SpringPanel.Begin(Viewer.RoleIconScroll.gameObject,Viewer.FetterPanel.localPosition*-1f,100);
        Vector3 tempV = Viewer.FetterPanel.localPosition;
        Viewer.FetterPanel.localPosition = new Vector3(tempV.x + 40, tempV.y, 0);
        this.heroChanged(6, true);
    }

    public void heroChanged(int _heroindex)
    {
        heroChanged(_heroindex, true);
    }

    /// <summary>
    /// Positions 6 and above select the companion slot. Below that, an index at or past the lineup
    /// count shows an empty Hero, and otherwise the hero with that position is shown. When no hero
    /// matches, nothing changes and selectHeroIndex stays as it was.
    /// </summary>
    private void heroChanged(int _heroPostion, bool scroll)
    {
        if (6 <= _heroPostion)
        {
            this.selectHeroIndex = 6;
            setSelectedBorder(this.selectHeroIndex);
            Viewer.PropertyPanel.gameObject.SetActive(false);
            return;
        }
        Viewer.PropertyPanel.gameObject.SetActive(true);
        int _len = this.lineupHeroList.Count;
        if (scroll)
        {
            // Centers the portrait's parent by negating its x, so RoleIcons needs an entry for
            // every index below 6.
            SpringPanel.Begin(Viewer.RoleIconScroll.gameObject, new Vector3(Viewer.RoleIcons[_heroPostion].transform.parent.localPosition.x * -1, Viewer.RoleIconScroll.transform.localPosition.y, 0), 100);
        }
        if (_heroPostion < _len-1)
        {
            Viewer.PropertyPanel.parent = Viewer.MainPanel.transform;
            Viewer.PropertyPanel.localPosition = new Vector3(0, 0, 0);
        }
        if (_len <= _heroPostion)
        {
            // selectHeroIndex is then set to the lineup count, replacing whatever setSelectHero
            // stored.
            setSelectHero(new Hero());
            this.selectHeroIndex = _len;
        }
        else
        {
            for (int i = 0; i < _len; i++)
            {
                if (_heroPostion == this.lineupHeroList[i].getPosition())
                {
                    setSelectHero(this.lineupHeroList[i]);
                    setSelectedBorder(_heroPostion);
                    this.selectHeroIndex = _heroPostion;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Shows and textures one portrait per lineup hero at that hero's position and selects the
    /// position-0 hero. With no lineup heroes it only shows a tip.
    /// </summary>
    private void initRoleIcon()
    {
        int _len = this.iconList.Count;
        int _Llen = this.lineupHeroList.Count;
        if (0 < _Llen)
        {
            Hero hero;
            SceneConfig _scene = SceneConfig.instance();
            this.dressId_icon = userinfo["dress_id"].AsInt;
            this.heroId_icon = userinfo["hero_id"].Value;
            this.gender = userinfo["gender"].AsInt;
            string _head=string.Empty;
            for (int i = 0; i < _Llen; i++)
            {
                hero = lineupHeroList[i];
                Viewer.RoleIcons[hero.getPosition()].transform.parent.gameObject.SetActive(true);
                // This is the same rule the slot icons use: only the hero with userinfo's hero_id,
                // and only with a positive dress_id, gets the dress portrait.
                if (hero.getId() == this.heroId_icon)
                {
                    if (this.dressId_icon > 0)
                    {
                        _head = HeroIconUtil.getQuanjiangPicByOther(this.dressId_icon, this.gender, _root);
                    }
                    else
                    {
                        _head = hero.getQuanjiangpic2();
                    }
                }
                else
                {
                    _head = hero.getQuanjiangpic2();
                }
                // Textures are loaded under the "ViewOtherSquad" group, which Destroy releases.
                Viewer.RoleIcons[hero.getPosition()].mainTexture = _scene.LoadTexture("DialogHead/" + _head, "ViewOtherSquad");
                Viewer.RoleIcons[hero.getPosition()].MakePixelPerfect();
                if (hero.getPosition() == 0)
                {
                    setSelectHero(hero);
                    setSelectedBorder(hero.getPosition());
                }
            }
            Viewer.Grid.repositionNow = true;
        }
        else
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10478));
        }
    }

    private void setSelectHero(Hero hero)
    {
        // A getLockon of -1 marks an empty slot. All text, stars, equipment and souls are cleared,
        // and _herobackId becomes "-1", which EquipInfo checks.
        if (-1 == hero.getLockon())
        {
            Viewer.BasePropertys[0].text = string.Empty;
            Viewer.BasePropertys[1].text = string.Empty;
            Viewer.BasePropertys[2].text = string.Empty;
            Viewer.BasePropertys[3].text = string.Empty;
            Viewer.HeroLevel.text = string.Empty;
            Viewer.HeroStrengthenLv.text = string.Empty;
            Viewer.HeroIntro.text = string.Empty;
            Viewer.HeroName.text = string.Empty;
            Viewer.QualityValue.text = string.Empty;
            for (int i = 0; i < 5; i++)
            {
                Viewer.stars[i].SetActive(false);
            }

            foreach (EquipInfo equip in Viewer.Equips)
            {
                equip.initData(null);
            }

            foreach (SoulInfo equip in Viewer.Souls)
            {
                equip.initData(null,"0");
            }
            this._herobackId = "-1";
            this.selectHeroIndex = this.lineupHeroList2.Count;
            
            return;
        }
        int _level = userinfo["level"].AsInt;
        // Stats are computed against lineupHeroList2, so heroes beyond position 5 also count.
        Viewer.BasePropertys[0].text = HeroUtil.caculate_hp(hero, this.lineupHeroList2).ToString();
        Viewer.BasePropertys[1].text = HeroUtil.caculate_def(hero, this.lineupHeroList2).ToString();
        Viewer.BasePropertys[2].text = HeroUtil.caculateMagicDef(hero,this.lineupHeroList2).ToString();
        Viewer.BasePropertys[3].text = HeroUtil.caculate_atk(hero, this.lineupHeroList2).ToString();
        Viewer.QualityValue.text = hero.getQuality().ToString();
        Viewer.HeroLevel.text = "+" + hero.getForwardlevel();
        // Shows the strength level over the viewed player's level. Example: strength 30 at player
        // level 45 reads as the label followed by 30/45.
        Viewer.HeroStrengthenLv.text = string.Format("{0}：{1}/{2}",_root.getLanguageByCode(10143),hero.getStrengthlevel(),_level);
        Viewer.HeroIntro.text = _root.heroService.getProfitsInfo(hero.getProfitIds(), this.lineupHeroList2, hero);
        if (0 == hero.getPosition())
        {
            Viewer.HeroName.text = string.Format("{0}{1}",
                _root.getTextColorByStars(hero.getColor()), userinfo["nickname"].Value);
        }
        else
        {
            Viewer.HeroName.text = string.Format("{0}{1}",
                _root.getTextColorByStars(hero.getColor()), hero.getName());
        }
        initHeroBg(hero.getColor());
        int _star = hero.getStars();
        // Lights the first getStars icons, up to five.
        for (int i = 0; i < 5; i++)
        {
            Viewer.stars[i].SetActive(i < _star);
        }
        // Every slot is cleared and tagged as a viewed slot before the hero's items fill it, so
        // slots the hero lacks stay empty.
        foreach (EquipInfo equip in Viewer.Equips)
        {
            equip.initData(null);
            equip.setMarkTag(2, _level, this);
        }

        if (null != hero.getEquipdata())
        {
            JSONArray _equips = hero.getEquipdata() as JSONArray;
            // In each entry, element 0 is the goods id and element 2 its strength level.
            for (int i = 0, len = _equips.Count; i < len; i++)
            {
                Goods good = _root.BagDataInc.LoadSampleById((string)_equips[i][0]);
                good.setStrengthLevel(_equips[i][2].AsInt);
                HeroUtil.calculate_equip_bouns(good);
                int _type = good.getCategory();
                // Equipment category c fills slot c - 1. Example: category 3 uses Equips[2].
                Viewer.Equips[_type-1].initData(good);
            }
        }
        if (null != hero.getTreasuredata())
        {
            JSONArray _equips = hero.getTreasuredata() as JSONArray;
            for (int i = 0, len = _equips.Count; i < len; i++)
            {
                Goods good = _root.BagDataInc.LoadSampleById((string)_equips[i][0]);
                good.setStrengthLevel(_equips[i][2].AsInt);
                HeroUtil.calculate_equip_bouns(good);
                int _type = good.getCategory();
                // Treasures fill from the end: category 1 uses Equips[5] and category 2 uses
                // Equips[4].
                Viewer.Equips[6 - _type].initData(good);
            }
        }
        this._herobackId = hero.getBackId();
        this.selectHeroIndex = hero.getPosition();
    }

    /// <summary>
    /// Each slot icon compares the index with its own, so only the matching one shows its hover
    /// frame.
    /// </summary>
    private void setSelectedBorder(int _heroPostion)
    {
        int _len = iconList.Count;
        C_SquadIconItem _controler;
        for (int i = 0; i < _len; i++)
        {
            _controler = iconList[i] as C_SquadIconItem;
            _controler.SetSelectedBorder(_heroPostion);
        }
    }

    /// <summary>
    /// The slot count starts at 3 and gains one at levels 2, 5, 18 and 24, so level 20 gives 6
    /// slots. The last slot is the companion slot (state 3), and the one before it shows the lock
    /// (state 4) while the level is under 22. Icons that already exist are kept, so later calls
    /// only add missing ones.
    /// </summary>
    private void initIcon(int Lv)
    {
        int _parLen = 3;
        if (Lv >= 2)
            _parLen++;
        if(Lv>= 5)
            _parLen++;
        if(Lv>= 18)
            _parLen++;
        if (Lv >= 24)
            _parLen++;

        int _contLen = iconList.Count;
        C_SquadIconItem _controler;
        Transform _icon;
        for (int i = 0; i < _parLen; i++)
        {
            if (_contLen <= i)
            {
                _icon = Instantiate(Viewer.IconCopyObj) as Transform;
                _icon.parent = Viewer.IconGroup;
                // Slots are laid out 105 units apart, starting at x = -192.
                _icon.localPosition = new Vector3(-192 + i * 105, 365, 0);
                _icon.localScale = new Vector3(1, 1, 1);
                _controler = new C_SquadIconItem();

                _controler.Build(_icon.gameObject, this.transform, i);
                // markTag 2 and the icon info are set before SetInfo, so each icon takes its
                // viewed-squad branches.
                _controler.Modeler.setMarkTag(2, Lv, this);
                _controler.Modeler.setIconInfo(this.dressId_icon, this.gender, this.heroId_icon);
                if (i == _parLen - 1)
                {
                    _controler.SetInfo(null, 3);
                }
                else if (i == _parLen - 2 && Lv < 22)
                {
                    _controler.SetInfo(null, 4);
                }
                iconList.Add(_controler);
            }
        }

        int _Heroindex = 0;
        int _Lineuplen = this.lineupHeroList.Count;
        Hero hero;
        for (int i = 0; i < _Lineuplen; i++)
        {
            hero = this.lineupHeroList[i];
            _Heroindex = hero.getPosition();
            // A hero fills a slot only when its position is below the companion slot's index.
            // Example: with 6 slots, positions 0–4 show and position 5 does not.
            if (_Heroindex != -1 && _Heroindex < _parLen-1)
            {
                this.HeroIdArr[_Heroindex] = 0;
                _controler = iconList[_Heroindex] as C_SquadIconItem;
                _controler.SetInfo(hero, 5);
            }
        }
    } 

    //initJibanIcon用来初始化 JibanIcon组件缘分是否激活 初始化 缘分属性初始化 
    private void initJibanIcon( int Lv)
    {
        for(int i = 0;i<5;i++)
        {
            if(Lv < jibanActiveLevelsL[i])
                Viewer.JibanIconsL[i].initIcon(true,null);
            else
                Viewer.JibanIconsL[i].initIcon(false,null); 
            if(Lv < jibanActiveLevelsR[i])
                Viewer.JibanIconsR[i].initIcon(true,null);
            else
                Viewer.JibanIconsR[i].initIcon(false,null);
        }
        List<Hero> list = this.lineupHeroList2;
        for(int i = 0;i < list.Count;i++)
        {
            int position = list[i].getPosition();
            // Only positions above 5 hold jiban heroes. Each such hero replaces its icon's default
            // look.
            if(5 < position)
            {
                // Odd positions map to the right column and even ones to the left. Example:
                // position 9 maps to JibanIconsR[1] and position 8 to JibanIconsL[1].
                if((position & 0x1) == 1)
                {
                    this.Viewer.JibanIconsR[(position - JIBAN_ICON_INDEX -1)/2].initIcon(false,list[i]);
                }
                else
                {
                    this.Viewer.JibanIconsL[(position - JIBAN_ICON_INDEX)/2].initIcon(false,list[i]);
                }
            }
        }
        // Panels from an earlier call are destroyed, so repeated calls don't stack them.
        clearJibanText();

        List<Hero> tList = this.lineupHeroList;
        this.lineUpNum = lineupHeroList.Count;
        
        int _numbers = 0;
        SquadJibanTextItem jibanTextItem;
        Transform obj;
        Transform jibanObj;
        Transform jibanItemGrid = Viewer.JibanTextTable.transform;
        for(int i = 0; i < this.lineUpNum; i++)
        {
            //英雄的站位
            _numbers = tList[i].getPosition();
            //缘分的Bg
            Transform jibanBg = Instantiate(Viewer.SquadJibanBg) as Transform;

            jibanBg.parent = jibanItemGrid;
            jibanBg.gameObject.name = _numbers.ToString();
            jibanBg.localScale = Vector3.one;
            jibanBg.localPosition = Vector3.zero;
            //查询出所有的缘分
            Dictionary<string,JSONNode> _jibanList = _root.heroService.getHeroJibanText(tList[i],list);
            int t = 1;
            int count = 0;
            //实例化每个英雄的缘分item
            foreach(KeyValuePair<string,JSONNode> _item in _jibanList)
            {
                jibanObj = Instantiate(Viewer.JibanTextItem) as Transform;
                jibanObj.parent = jibanBg;
                jibanObj.localScale = Vector3.one;
                // Entries stack downward 80 units apart, starting at y = -70.
                jibanObj.localPosition = new Vector3(0,10+t*-80,0);
                jibanTextItem = jibanObj.GetComponent<SquadJibanTextItem>();
                jibanTextItem.init(_item.Key,_item.Value);
            // count tallies the active entries that the title then shows.
            if(_item.Value["active"].AsBool)
                count++;
                t++;
            }
            //实例化缘分头item
            obj = Instantiate(Viewer.JibanNameItem) as Transform;
            obj.parent = jibanBg;
            obj.localScale = Vector3.one;
            obj.localPosition = Vector3.zero;
            jibanTextItem = obj.GetComponent<SquadJibanTextItem>();
            jibanTextItem.SetComingType(1);
            jibanTextItem.initJibanTitle(tList[i],count);

            // The background height is 90 plus 80 per entry, so three entries give 330.
            jibanBg.GetComponent<SquadJibanTextItem>().Bg.height = 90 +(t-1)*80;
            // Only the background is tracked. Destroying its GameObject in clearJibanText also
            // removes the children placed under it.
            this.jibanTextItemList.Add(jibanBg.GetComponent<SquadJibanTextItem>());
        }
        Viewer.JibanTextTable.repositionNow = true;
    }

    private void clearJibanText()
    {
        int i = jibanTextItemList.Count;
        for (int j = 0; j < i; j++)
        {
            UnityEngine.GameObject.Destroy(jibanTextItemList[j].gameObject);
        }
        jibanTextItemList.Clear();
    }

    /// <summary>
    /// Returns null when no lineup hero has selectHeroIndex, for example after an empty slot is
    /// selected.
    /// </summary>
    private Hero getHeroByIndex()
    {
        int _len = this.lineupHeroList.Count;
        for (int i = 0; i < _len; i++)
        {
            if (this.selectHeroIndex == this.lineupHeroList[i].getPosition())
            {
                return this.lineupHeroList[i];
            }
        }
        return null;
    }
    public List<Hero> getLineUpHeroList()
    {
        return this.lineupHeroList;
    }

    /// <summary>
    /// Returns the live list, which includes heroes at positions above 5.
    /// </summary>
    public List<Hero> getJIBanHeroList()
    {
        return this.lineupHeroList2;
    }


    public void Destroy()
    {
        SceneConfig.instance().ReleaseTexture("ViewOtherSquad");
    }

    void initHeroBg(int star)
    {
        // star must be 1 to 8. Example: star 5 uses heroBg[4].
        Viewer.HeroBg.spriteName = heroBg[star-1];
    }
    #endregion

}
