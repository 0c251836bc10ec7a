/*
 * Turns a JSON battle report into a text script of semicolon-terminated commands (map, music, fx,
 * get/set, animation, wait), built in a StringBuilder, and looks up skill, hero, buff and effect
 * data in SQLite tables through a cached query helper. run creates a fresh talent stack and calls
 * check_code, which, when the report code is 0, emits the setup, every round's actions and the
 * result in a fixed order, then hands a reparsed copy of the surviving heroes to the parent. Each
 * attack is assembled from several per-attack string fragments (attacker effects, defence, blood
 * loss, parry, buffs, move-back) that are filled while walking the attack's execute entries, then
 * appended in a fixed sequence and cleared. Nested talent actions are rendered by saving those
 * fragments and the script on TalentStack, rendering into an empty script and restoring. Card
 * health and magic inside AllHero are changed while the script is built, and death handling reads
 * those changed values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SimpleJSON;

public partial class BattleDecode
{
	/// <summary>
	/// Maps the full SELECT text built by the three-argument db_get to the first row's column
	/// value, so the same skill or hero field is queried once per instance; the two-argument db_get
	/// and db_get_all do not use it.
	/// </summary>
	public Dictionary<string, string> DBCache = new Dictionary<string, string> ();

	/// <summary>
	/// Receives the merged hero list, the surviving heroes and the own ids to clear; its _root
	/// supplies language text, name colours and dressed hero pictures.
	/// </summary>
	public M_Battle _parent;
	// DTS脚本
	public string DTSstr {
		get {
			// Returns a new string each time, so callers get a snapshot of the script so far
			// rather than a live view.
			return _DTSstr.ToString ();
		}
		set {
			// Assigning replaces the whole builder, which is how push_all_string_value and
			// pop_all_string_value swap the script out around talent rendering; every method that
			// appends to _DTSstr writes into whichever builder is current.
			_DTSstr = new StringBuilder (value);
		}
	}
	/// <summary>
	/// Every instance's script starts with a short wait, before anything add_map appends.
	/// </summary>
	private StringBuilder _DTSstr = new StringBuilder ("wait 0.1;\n");
	// 原始数据
	public JSONNode InputJson;
	// 缓存数据
	public ConnDB ConnDBInc;
	/// <summary>
	/// Id used in the sg_point lookups for map image, weather, music and story army ids; it is
	/// concatenated unquoted into the SQL condition.
	/// </summary>
	public string Point;
	/// <summary>
	/// When true, the story_at_* methods append StoryDecodeInc text and is_story_add_newcard
	/// consults sg_point.
	/// </summary>
	public bool IsStory;
	public BattleStoryDecode StoryDecodeInc;
    // 当前回合数
    public int NowRound;
	//记录当前操控方的最后一个伙伴CardAvatar名字
	public string LastOwnCardName;

	/// <summary>
	/// Cards keyed by card id, each with id, hero_id, site, type, health, hpMax and magic fields;
	/// count_die casts it to JSONClass, so it must be a JSON object. Health above 0 means alive,
	/// exactly 0 means dead but not yet removed, and -1 means count_die has removed it.
	/// </summary>
	public JSONNode AllHero = null;
	/// <summary>
	/// Cards still in play; count_die removes them by id, joint-hero lookups search them by
	/// hero_id, and check_code copies them to the parent at the end.
	/// </summary>
	public JSONNode AllSurvivalHero = null;
	public JSONNode NowLiveHero;
	/// <summary>
	/// Set only by add_map for one activity copy id; it adds money_tree commands at each round
	/// banner, on every enemy hp change and at the result.
	/// </summary>
	private bool IsMoneyTree;
    /// <summary>
    /// DropHeroCountTotal comes from the length of dropheroids; each enemy death raises
    /// DropHeroCount and plays a drop effect until the two are equal.
    /// </summary>
    public int DropHeroCountTotal = 0;
    public int DropHeroCount = 0;
	/// <summary>
	/// roll_map appends StopMoveCard and then this text, and afterwards sets this field to
	/// StopMoveCard's text.
	/// </summary>
	public string StoryNewAddtionCard = string.Empty ;
	public string StopMoveCard = string.Empty ;

    /// <summary>
    /// Overwritten by each attack's action switch with the wait used after the attack animation.
    /// </summary>
    public float CardAnimationWait = 0.6f;
    /// <summary>
    /// Per-attack script fragments: battle_one_attack and the methods it calls append to them,
    /// battle_one_attack writes them into the script in a fixed order, and clear_attack_addtion
    /// empties them for the next attack.
    /// </summary>
    public string ParryAddtion = string.Empty;
    public string ParrySkillAddtion = string.Empty;
    public string BeParryedAddtion = string.Empty;
    public string BeParryedSkillAddtion = string.Empty;
    public string OwnSkillAddtion = string.Empty;
    public string SkillAddtion = string.Empty;
    public string DefendAddtion = string.Empty;
    public string MoveBackAddtion = string.Empty;
	public string TalentBackAddting = string.Empty;
	public string DefendTalentBackAddting = string.Empty;
	public string BuffAddting = string.Empty;
	public string AttackerBuffAddting = string.Empty;
	public string DefinedHpDropAddtion = string.Empty;
    public Dictionary<string, string> AllHeroData = new Dictionary<string, string>();
	/// <summary>
	/// Largest 0.1 × hitnum value computed by drop_blood for damage in the current attack; reset to
	/// 0 when each attack starts.
	/// </summary>
	public float DropBloodAddtionTime = 0;

    /// <summary>
    /// For the last round NextLiveSequence is the same as the current sequence; count_die keeps a
    /// card with zero health alive when its key appears in NextLiveSequence.
    /// </summary>
    public JSONNode NowLiveSequence = null;
    public JSONNode NextLiveSequence = null;
    /// <summary>
    /// Counter written into a log command at the start of each attack and incremented at its end.
    /// </summary>
    public int Logline = 0;

    /// <summary>
    /// Flat list that gets 13 strings per push_all_string_value call; pop_all_string_value removes
    /// them from the end in reverse order, so nested talents unwind correctly.
    /// </summary>
    public List<string> TalentStack;
    /// <summary>
    /// Wait written after SkillAddtion: set to 1.0 for skills of type 2, raised to 0.13 by
    /// far-attack skill calls when below 0.2, and reset to 0.1 after each attack.
    /// </summary>
    public float SkillAddtionTime = 0.13f;

    /// <summary>
    /// Animation lengths in seconds; AniTime_die is the delete_after delay count_die uses for a
    /// dying card.
    /// </summary>
    private float AniTime_big_fight = 0.6f;
    private float AniTime_fight1 = 0.525f;
    private float AniTime_fight2 = 0.225f;
    private float AniTime_idle = 0.967f;
    private float AniTime_show_card = 0.183f;
    private float AniTime_unattack = 0.2f;
    private float AniTime_die = 0.31f;
    
    public BattleDecode ()
	{
	}
	/// <summary>
	/// Must run before run: check_code reads InputJson, and every db_get uses ConnDBInc.
	/// </summary>
	public virtual void init (string _inputString, ConnDB _conn)
	{
		InputJson = JSONNode.Parse (_inputString);
		ConnDBInc = _conn;
	}
	public virtual void run ()
	{
        // The stack is created here, so any talent push before run would fail on a null list.
        TalentStack = new List<string>();
		check_code ();
	}
	/**
	 * 检查接口状态
	 */
	public virtual void check_code ()
	{
		// Code 0 means a valid report. The steps must keep this order because the script plays top
		// to bottom: map, init, own cards, power bar, walk-in, map scroll, enemy cards, round fx,
		// rounds, result.
		if (InputJson ["code"].AsInt == 0) {
			add_map ();
			init_fight ();
			create_card ("own");
			init_power_info ();
			role_run ();
			roll_map ();
			create_card ("enemy");
			round_text ();
			battle_procedures ();
			show_fight_result ();
            // Reparsing the text gives the parent its own tree, so later changes here don't reach
            // it.
            _parent.AllSurvivalHero = JSONNode.Parse(AllSurvivalHero.ToString());
		} else {
			// Any nonzero code skips all script building and goes to error.
			error ((string)InputJson ["code"]);
		}
		
	}
	/**
	 * 增加地图部分
	 */
	public virtual void add_map ()
	{
		_DTSstr.Append ("button show_speed;\n");
		// The money-tree check is separate from the map choice below, so that copy still falls
		// into the generic copy branch afterwards.
		if (InputJson ["content"] ["reporter"] ["type"].Value == "activitycopy" && InputJson ["content"] ["reporter"] ["activitycopy_id"].Value == "300001") {
			IsMoneyTree = true;
			_DTSstr.Append ("//-摇钱树面板----------------\n");
			_DTSstr.Append ("money_tree add;\n");
		}
		// Map branches are tried in order: teamcopy, then any other type containing "copy", then
		// arena, then a fallback. For example, an activitycopy report on round 2 emits no map or
		// music at all, only the trailing wait.
		string ss = InputJson ["content"] ["reporter"] ["type"].Value;
		if (InputJson ["content"] ["reporter"] ["type"].Value == "teamcopy") {
			_DTSstr.Append ("//-增加地图----------------\n");
			_DTSstr.Append ("map add \"aa_06\";\n");
			_DTSstr.Append ("map weather random;\n");
			_DTSstr.Append ("map num 1;\n");
			_DTSstr.Append ("map run;\n\n\n");
			_DTSstr.Append ("//-增加音乐----------------\n");
			_DTSstr.Append ("music add bgm_battle_boss;\n");
			_DTSstr.Append ("music play ;\n");
		} else if (ss.IndexOf ("copy") != -1) {
			if (InputJson ["content"] ["fightdata"] ["round"].AsInt == 1) {
				_DTSstr.Append ("//-增加地图----------------\n");
				// clean strips image and sound extensions so the script gets bare asset names from
				// the sg_point row for Point.
				_DTSstr.Append ("map add \"" + clean (db_get ("sg_point", "anotherimg", " id = " + Point)) + "\";\n");
				_DTSstr.Append ("map weather " + clean (db_get ("sg_point", "weather", " id = " + Point)) + ";\n");
				// map num receives the total number of rounds in the report, not the current
				// round.
				_DTSstr.Append ("map num " + (string)InputJson ["content"] ["fightdata"] ["rounds"] + ";\n");
				_DTSstr.Append ("map run;\n\n\n");
				_DTSstr.Append ("//-增加音乐----------------\n");
				_DTSstr.Append ("music add \"" + clean (db_get ("sg_point", "music", " id = " + Point)) + "\";\n");
				_DTSstr.Append ("music play ;\n");
			}
		} else if (InputJson ["content"] ["reporter"] ["type"].Value == "arena") {
			_DTSstr.Append ("//-增加地图----------------\n");
			_DTSstr.Append ("map add \"aa_02\";\n");
			_DTSstr.Append ("map weather random;\n");
			_DTSstr.Append ("map num 1;\n");
			_DTSstr.Append ("map run;\n\n\n");
			_DTSstr.Append ("//-增加音乐----------------\n");
			_DTSstr.Append ("music add bgm_battle_boss;\n");
			_DTSstr.Append ("music play ;\n");
		} else {
			_DTSstr.Append ("//-增加地图----------------\n");
			_DTSstr.Append ("map add \"aa_06\";\n");
			_DTSstr.Append ("map weather random;\n");
			_DTSstr.Append ("map num 1;\n");
			_DTSstr.Append ("map run;\n\n\n");
			_DTSstr.Append ("//-增加音乐----------------\n");
			_DTSstr.Append ("music add bgm_battle_boss;\n");
			_DTSstr.Append ("music play ;\n");
		}
		_DTSstr.Append ("wait 0.1 ;\n");
	}
	/**
	 * 初始化战斗脚本
	 */
	public virtual void init_fight ()
	{
		_DTSstr.Append ("//-初始化战斗----------------\n");
		_DTSstr.Append ("init;\n\n\n");
    }
	/**
	 * 每个方阵将军走出雾化的效果
	 */
	public virtual void role_run ()
	{
		// Only cards of the attacker side get the walk-in animation.
		foreach (JSONNode _temp in AllHero.Childs) {
			if (dts_card_type (_temp) == "own") {
				_DTSstr.Append ("get " + dts_card_type (_temp) + " " + (string)_temp ["site"] + "; \n");
				_DTSstr.Append ("animation awalk;\n \n");
			}
		}
	}
	/**
	 * 介绍本回合卡牌上场过程
	 */
	public virtual void roll_map ()
	{
		_DTSstr.Append ("//-滚动地图----------------\n");
		_DTSstr.Append ("map dtime 0.8;\n");
		_DTSstr.Append ("map tween;\n");
		
		// Three walk sounds spaced by waits of 0.2, 0.2 and 0.4 seconds play while the map
		// scrolls.
		_DTSstr.Append (add_fx_sound ("walk01") + "\n");
		_DTSstr.Append ("wait 0.2;\n");
		_DTSstr.Append (add_fx_sound ("walk01") + "\n");
		_DTSstr.Append ("wait 0.2;\n");
		_DTSstr.Append (add_fx_sound ("walk01") + "\n");
		_DTSstr.Append ("wait 0.4;\n");

		// Cards queued by other code are written after the scroll and before the skip button.
		_DTSstr.Append (StopMoveCard);
		
		// 故事的新增卡牌
		_DTSstr.Append (StoryNewAddtionCard);
		_DTSstr.Append ("wait 0.3;\n");
		StoryNewAddtionCard = string.Empty;
		StoryNewAddtionCard = StopMoveCard;
		if(InputJson["content"]["fightdata"]["allowskip"] != null)
		{
			int  allowskip= InputJson["content"]["fightdata"]["allowskip"].AsInt;
			if(allowskip > 0){
				_DTSstr.Append ("button show_skip;\n");
			}
			_DTSstr.Append ("button show_skip;\n");
		}
		else 
		{
			_DTSstr.Append ("button show_skip;\n");
		}
	}
	
	/**
	 * 介绍本回合卡牌上场过程
	 */
	public virtual void round_text ()
	{
		// Story text for the round start, if any, plays before the fight effect; the 1.16 wait
		// matches the effect's 1.1666 duration.
		story_at_start ();
		_DTSstr.Append ("fx add fight;\n");
		_DTSstr.Append ("fx location_postion 0 0 0;\n");
		_DTSstr.Append ("fx dtime 1.1666;\n");
		_DTSstr.Append ("fx run;\n");
		_DTSstr.Append ("wait 1.16;\n\n\n");
	}
	
	/**
	 * 一个回合战报出来以后，根据当前战况给出一些反馈
	 */
	public virtual void show_fight_result ()
	{
		// The top banner is reset to round 0 and story win text is added before the outcome is
		// decided.
		_DTSstr.Append ("skip_fight_end;\n");
		_DTSstr.Append ("\ntop_banner round 0;\n\n");
		if (IsMoneyTree) {
			_DTSstr.Append ("//-摇钱树面板----------------\n");
			_DTSstr.Append ("money_tree delete_self;\n");
		}
		story_at_win ();
		// 胜利的情况
		if (InputJson ["content"] ["fightdata"] ["result"].AsBool) {
			
			// 没有结束战斗
			if (InputJson ["content"] ["fightdata"] ["round"].AsInt < InputJson ["content"] ["fightdata"] ["rounds"].AsInt) {
				
				_DTSstr.Append (remove_buff_all());
				
				_DTSstr.Append ("wait 1.23;\n");
				_DTSstr.Append ("nextround;\n");
				
				// 结束战斗了的
			} else {
				_DTSstr.Append ("button hide_speed;\n");
				_DTSstr.Append ("button hide_skip;\n");
				_DTSstr.Append ("show win;\n");
			}
			// 失败了的
		} else {
			_DTSstr.Append ("button hide_speed;\n");
			_DTSstr.Append ("button hide_skip;\n");
			_DTSstr.Append ("show lose;\n");
		}
	}
	
	/**
	 * 每回合最后，把回合中施加的buff清除
	 */
	public virtual string remove_buff_all ()
	{
		// Builds one get plus an empty buff_clear per own-side card; enemy cards keep their buff
		// display.
		string addStr = string.Empty;
		foreach (JSONNode _card in AllHero.Childs) {
			if (dts_card_type (_card) == "own") {
				addStr += "get " + dts_card_type (_card) + " " + (string)_card ["site"] + "; \n";
				addStr += "set buff_clear \"\"; \n";
			}
		}
		return addStr;
	}
	
	/**
	 * 设置新的二方的阵容
	 */
	public virtual void set_orheros ()
	{
		// The first call stores a reference to this AllHero; later calls overwrite the parent's
		// entries by card id and pass the own ids as a comma-terminated list to clear_own. For
		// example, own ids 5 and 7 give "5,7,".
		if(_parent.AllHero == null)
		{
			_parent.AllHero = AllHero;
		}
		else
		{ string _clear_id = string.Empty;
			foreach (JSONNode _hero in AllHero.Childs) {
				if(dts_card_type (_hero) == "own")
				{
					_clear_id += _hero ["id"].Value+",";
				}
				_parent.AllHero[_hero["id"].Value] = _hero;
			}
			_parent.clear_own(_clear_id);
		}
	}
	
	/**
	 * 出精英副本以后的效果
	 */
	public virtual void show_elite_panel ()
	{
		// Redraws only the parent's cards with health below 0, which are the ones count_die
		// removed, at full blood before opening the elite panel.
		_DTSstr.Append ("button hide_skip;\n");
		_DTSstr.Append ("//-显示复活面板123----------------\n");
		// 删除所有的卡牌图标
		foreach (JSONNode _card in _parent.AllHero.Childs) {
			if (_card ["health"].AsDouble < 0) {
				_DTSstr.Append ("fx delete own" + (string)_card ["site"] + "; \n");
				string _cardPicPath = string.Empty;
				JSONNode _wear = null;
				_wear = _card["dress"];
				// Without a dress entry the picture comes from sg_hero by hero_id; with one, the
				// first dress id and the gender select it through HeroIconUtil.
				if(_wear==null){
					_cardPicPath = (clean (db_get ("sg_hero", "zhanjiangpic", "id = " + (string)_card ["hero_id"])));
				} else {
					_cardPicPath = HeroIconUtil.getZhanjiangPicByOther(_card["dress"]["ids"][0].AsInt,_card["gender"].AsInt,_parent._root);
				}
				_DTSstr.Append ("add; \n");
				_DTSstr.Append ("set type " + dts_card_type (_card) + "; \n");
				_DTSstr.Append ("set location " + (string)_card ["site"] + "; \n");
				// Boss cards use the larger head slot.
				if (_card ["isboss"].AsBool) {
					_DTSstr.Append ("set bighead " + _cardPicPath + "; \n");
				} else {
					_DTSstr.Append ("set head " + _cardPicPath + "; \n");
				}
				_DTSstr.Append ("set power " + _card ["magic"].Value + "; \n");
				_DTSstr.Append ("set blood 1.0; \n");
				_DTSstr.Append ("set name \"" + get_card_name (_card) + "\"; \n");
				_DTSstr.Append ("\n");
			}
		}
		
		_DTSstr.Append ("elite panel;\n");
		_DTSstr.Append ("elite init_finish;\n");
	}

	/// <summary>
	/// Adds the next defender group as new cards from reporter.nextdefenders, then gives each
	/// living own card power 4 and full blood for the next fight.
	/// </summary>
	public virtual void elite_pre_create_enemy_card ()
	{
		// 创建卡牌
		JSONNode _random_group_enemy = InputJson ["content"] ["reporter"] ["nextdefenders"];
		foreach (JSONNode _card in _random_group_enemy.Childs) {
			string _cardPicPath = string.Empty;
			JSONNode _wear = null;
			_wear = _card["dress"];
			if(_wear==null){
				_cardPicPath = (clean (db_get ("sg_hero", "zhanjiangpic", "id = " + (string)_card ["hero_id"])));
			} else {
				_cardPicPath = HeroIconUtil.getZhanjiangPicByOther(_card["dress"]["ids"][0].AsInt,_card["gender"].AsInt,_parent._root);
			}
			_DTSstr.Append ("add; \n");
			_DTSstr.Append ("set type " + dts_card_type (_card) + "; \n");
			_DTSstr.Append ("set location " + (string)_card ["site"] + "; \n");
			_DTSstr.Append ("set head " + _cardPicPath + "; \n");
			_DTSstr.Append ("set power " + _card ["magic"].Value + "; \n");
			_DTSstr.Append ("set blood 1.0; \n");
			_DTSstr.Append ("set name \"" + get_card_name (_card) + "\"; \n");
			_DTSstr.Append ("\n");
		}
		
		foreach (JSONNode _card in AllHero.Childs) {
			if (dts_card_type (_card) == "own" && _card ["health"].AsDouble > 0) {
				_DTSstr.Append ("get " + dts_card_type (_card) + " " + (string)_card ["site"] + "; \n");
				_DTSstr.Append ("set power 4; \n");
				_DTSstr.Append ("set blood 1.0; \n");
			}
		}
	}
	
	/**
	 * 精英副本的复活效果
	 */
	public virtual void elite_relive_card ()
	{
		// Returns early if set_orheros has not yet given the parent a hero list.
		if (_parent.AllHero == null) {
			return;
		}
		foreach (JSONNode _card in _parent.AllHero.Childs) {
			// Each removed own card gets a long-lived effect named after its side and site, then
			// its card is deleted after 0.1 seconds.
			if (dts_card_type (_card) == "own" && _card ["health"].AsDouble < 0) {
				_DTSstr.Append ("fx add guale; \n");
				_DTSstr.Append ("fx name " + dts_card_type (_card) + (string)_card ["site"] + "; \n");
				_DTSstr.Append ("fx location " + dts_card_type (_card) + " " + (string)_card ["site"] + "; \n");
				_DTSstr.Append ("fx dtime 20000; \n");
				_DTSstr.Append ("fx run; \n");
				_DTSstr.Append ("get " + dts_card_type (_card) + " " + (string)_card ["site"] + "; \n");
				_DTSstr.Append ("delete_after 0.1; \n");
			}
		}
	}

    //根据星级显示不同的卡形状图片
    private string getCardShapeSpriteName(string stars)
    {
        // Star strings 2 to 7 map to indices 0 to 5; for example "4" gives index 2 and "aa002".
        // Other values, or text that is not a number, throw.
        string[] spriteNames = new string[] { "aa000", "aa001", "aa002", "aa003", "aa004", "aa005" };
        int index = int.Parse(stars) - 2;
        return spriteNames[index];
    }

    //根据星级判断是否被金色的遮罩遮挡
    private bool isShowWaveBg(string stars)
    {
        // Cards of five stars or more return true.
        if (int.Parse(stars) >= 5)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Matches cards by the text of their id field; a null list returns false.
    /// </summary>
    private bool isCardExit(JSONNode allCard, JSONNode card)
    {
        if (allCard == null)
            return false;
        foreach (JSONNode item in allCard.Childs)
        {
            if (item["id"].Value == card["id"].Value)
            {
                return true;
            }
        }
        return false;
    }

	
	/**
	 * 根据星级加上出现牌的效果
	 */
	private string getAddCardEffectName(string stars){
		
		// Same star-to-index mapping as getCardShapeSpriteName; stars 6 and 7 share the last name.
		string[] effectNames = new string[]{"diaoluo_huisepai","diaoluo_lvsepai","diaoluo_lansepai","diaoluo_zisepai","diaoluo_chengsesepai","diaoluo_chengsesepai"};
		
		int index = int.Parse(stars) -2;
		
		return effectNames[index];
		
	} 
	private Dictionary<string, string> get_all_hero_data ()
{
    // Maps card id to hero_id in child order; Dictionary.Add throws if two cards share an id.
    Dictionary<string, string> out_put = new Dictionary<string, string>();
    for (int i = 0; i < AllHero.Count; i++)
    {
        out_put.Add(AllHero[i]["id"].Value, AllHero[i]["hero_id"].Value);
    }
    return out_put;
}
	private bool is_story_add_newcard ()
	{
		if (IsStory) {
			// story_army_ids is a comma list indexed by NowRound starting at 1; the round counts
			// as having a new card when that army's assistant column is "1". NowRound 0, or a
			// round past the list's end, throws.
			string _dbStr = db_get ("sg_point", "story_army_ids", "id = " + Point);
			List<string> _ids = DalnolixStd.string_split(_dbStr, ",");
			string id = db_get("sg_army", "assistant", "id = "+_ids[NowRound -1]);
			if(id == "1"){
				return true;
			}
			return false;
		} 
		return false;
	}

	/**
	 * 战斗过程
	 */
	public virtual void battle_procedures ()
	{
		// Rounds come from reporter.round; each round's sequence is the list of card keys acting
		// in it.
		JSONNode _rounds = InputJson ["content"] ["reporter"] ["round"];

        DropHeroCount = 0;
        DropHeroCountTotal = InputJson["content"]["dropheroids"].Count;

        // For 3 rounds, indices 0 and 1 look one round ahead for NextLiveSequence, and index 2
        // reuses its own sequence.
        for (int i = _rounds.Count, _timesCount = 0; _timesCount < i; _timesCount++)
        {
            JSONNode _round = _rounds[_timesCount];
            NowLiveSequence = _rounds[_timesCount]["sequence"];
            if (_timesCount == i - 1)
                NextLiveSequence = _rounds[_timesCount]["sequence"];
            else
            NextLiveSequence = _rounds[_timesCount + 1]["sequence"];
            // The banner and money-tree counter use 1-based round numbers.
            _DTSstr.Append("\ntop_banner round " + (_timesCount + 1) + ";\n\n");
			if(IsMoneyTree)
			{
				_DTSstr.Append("//-摇钱树面板----------------\n");
				_DTSstr.Append("money_tree round "+(_timesCount+1)+";\n");

			}
            // Story text for the end of a round is added after that round's attacks, keyed by the
            // same 1-based number.
            battle_one_round(_round);
			story_at_fight_round_end (_timesCount + 1);
		}
	}
	
	/**
	 * 一个回合的战斗过程
	 */
	public virtual void battle_one_round(JSONNode _round)
	{
		JSONNode _actions = _round["action"];
		// Actions are rendered strictly in report order, each as one complete attack block.
		foreach (JSONNode _attack in _actions.Childs) {
			battle_one_attack(_attack);
		}
		

	}

    public virtual void talent_one_round(JSONNode _round)
    {
        // Talent effects reuse the attack renderer on the execute entry's talent array; callers
        // wrap this in push/pop so the output lands in an empty script.
        JSONNode _actions = _round["talent"];
        foreach (JSONNode _attack in _actions.Childs)
        {
            battle_one_attack(_attack);
        }
    }

    /**
     * 一次攻击的战斗脚本
     */
    public virtual void battle_one_attack (JSONNode _attack)
	{
        // Each attack starts with no recorded blood-drop spread.
        DropBloodAddtionTime = 0;

        JSONNode _exes = _attack["execute"];
		// The acting card is looked up by the owner key, which must exist in AllHero.
		JSONNode _card = AllHero [_attack ["owner"].Value];
		bool can_use_far_use = false;
		bool _isFarAttack = true;
		// Only selfposition "0" counts as a near attack; every other value, including a missing
		// row, is treated as far.
		if (db_get ("sg_skill", "selfposition", "id = " + _attack ["skill_id"].Value) == "0") {
			_isFarAttack = false;
		}
        
        _DTSstr.Append("log \"log line:"+Logline+"\";\n");
        _DTSstr.Append("log \"skill_id:" + _attack["skill_id"].Value + "\";\n");

        // 遍历每个次攻击带来的影响
        foreach (JSONNode _exe in _exes.Childs)
        {
            // 目标是攻击者自己，说明是攻击者自身受到的效果
            if (_exe["target"].Value == _attack["owner"].Value)
			{
                // A talent on the attacker's own entry is rendered into a fresh script and kept in
                // TalentBackAddting; pop puts the saved fragments back and adds the earlier talent
                // text in front of the new one.
                if (_exe["talent"] != null)
                {
                    push_all_string_value();
                    talent_one_round(_exe);
                    TalentBackAddting = DTSstr;
                    pop_all_string_value();
                }
				// Buff visuals for the attacker itself wait in BuffAddting, while buffall clears
				// are written to the script at once.
				if(_exe["buff"] != null){
					BuffAddting += buff_effect(_card,_card,_exe,_attack["skill_id"].Value,false);
				}

				if(_exe["buffall"] != null)
				{
					_DTSstr.Append(keep_buff(_card,_card,_exe,_attack["skill_id"].Value,false));
				}
				// number_change updates magic and health in AllHero immediately; the text it
				// returns is just a get command when mp is present.
				if (!json_is_null (_exe["value"])) {
					_DTSstr.Append (number_change(_card,_exe["value"]));
				}
			}
			else
			{
				// Each other target is looked up by its target key, and the first one triggers the
				// attacker's movement and animation. can_use_far_use stops multi-target skills
				// from repeating that for every target.
				JSONNode  _otherCard = AllHero[_exe["target"].Value];
                if (!can_use_far_use)
				{
					if (is_co_fight_skill (_attack ["skill_id"].Value)) {
						co_attack (_card, _otherCard, _exe , _attack ["skill_id"].Value, _isFarAttack);
					} else {
						attack (_card, _otherCard, _exe , _attack ["skill_id"].Value, _isFarAttack);
					}
					can_use_far_use = true;
				}
				// defend runs for every target, adding that target's reactions to the shared
				// fragments.
				defend(_card,_otherCard,_exe,_attack["skill_id"].Value,_isFarAttack);
				if (!json_is_null (_exe["value"])) {
					// Target hp changes are queued in DefinedHpDropAddtion, which is written after
					// the defend animations.
					DefinedHpDropAddtion += number_change(_otherCard,_exe["value"]);
				}
			}

		}

		// Assembly order: attacker extras, skill effects, talent, defender reactions, hp changes,
		// parry, buffs, defender talent, refreshed bars, move back, deaths. Changing it changes
		// playback order.
		_DTSstr.Append (OwnSkillAddtion);
		_DTSstr.Append ("wait 0.05; \n");
		_DTSstr.Append ("//-攻击方技能特效----------------\n");
		_DTSstr.Append (SkillAddtion);
		
		_DTSstr.Append ("wait "+SkillAddtionTime+";\n");

		_DTSstr.Append ("//-攻击方天赋----------------\n");
		_DTSstr.Append (TalentBackAddting);

		_DTSstr.Append ("//-防守方防御----------------\n");
		_DTSstr.Append (DefendAddtion);
		
		_DTSstr.Append ("//-防守方掉血----------------\n");
		_DTSstr.Append (DefinedHpDropAddtion);
		
		_DTSstr.Append ("//-等待动画播放完毕----------------\n");
		
		//  ------------格挡动画
		if (ParryAddtion != string.Empty) {
			_DTSstr.Append ("//-格挡 开始========================\n");
			_DTSstr.Append ("//-格挡技能特效----------------\n");
			_DTSstr.Append (ParrySkillAddtion);
			_DTSstr.Append ("wait 0.3;\n");
			
			_DTSstr.Append ("//-格挡动作----------------\n");
			_DTSstr.Append (ParryAddtion);
			_DTSstr.Append ("//被格挡攻击技能特效----------------\n");
            _DTSstr.Append("wait 0.2;\n");
			_DTSstr.Append (BeParryedSkillAddtion);
			_DTSstr.Append ("//被格挡攻击动作----------------\n");
			
			if (MoveBackAddtion == string.Empty) {
				_DTSstr.Append("wait 0.2;\n");
			}
			
			_DTSstr.Append (BeParryedAddtion);

			_DTSstr.Append ("//格挡 结束========================\n");
		}

		if (BuffAddting != string.Empty) {
			_DTSstr.Append("//Buff ========================\n");
			_DTSstr.Append(BuffAddting);
		}

		_DTSstr.Append (DefendTalentBackAddting);

		// Bars are refreshed after all health and magic changes of this attack have been applied
		// to AllHero.
		_DTSstr.Append ( set_all_card_blood ());


		_DTSstr.Append ("//攻击方回去----------------\n");
		
		// The move-back waits one second so hit and parry effects can finish first.
		if (MoveBackAddtion != string.Empty) {
			_DTSstr.Append ("wait 1;\n");
			_DTSstr.Append (MoveBackAddtion);
			 _DTSstr.Append ("wait 0.2;\n");
		}

		// Deaths are checked after the move-back, against the updated health values.
		count_die ();

        _DTSstr.Append("\n");

		// Fragments must be cleared before the next attack, or its text would carry this attack's
		// effects.
		clear_attack_addtion ();
		_DTSstr.Append ("wait 1;\n");
		_DTSstr.Append ("map bright;\n");
        Logline++;
    }

	/// <summary>
	/// Resets SkillAddtionTime to 0.1, not to the starting value of 0.13.
	/// </summary>
	private void clear_attack_addtion(){
		ParryAddtion = string.Empty;
		ParrySkillAddtion = string.Empty;
		BeParryedAddtion = string.Empty;
		BeParryedSkillAddtion = string.Empty;
		OwnSkillAddtion = string.Empty;
		SkillAddtion = string.Empty;
		DefendAddtion = string.Empty;
		MoveBackAddtion = string.Empty;
		TalentBackAddting = string.Empty;
		DefendTalentBackAddting = string.Empty;
		BuffAddting = string.Empty;
		DefinedHpDropAddtion = string.Empty;
		SkillAddtionTime = 0.1f;
	}

	/// <summary>
	/// Saves twelve fragments and then the script, in a fixed order that pop_all_string_value reads
	/// back in reverse, and leaves all of them empty for the talent render.
	/// </summary>
	private void push_all_string_value(){
		TalentStack.Add (DefinedHpDropAddtion);
		TalentStack.Add (BuffAddting);
		TalentStack.Add (ParryAddtion);
		TalentStack.Add (ParrySkillAddtion);
		TalentStack.Add (BeParryedAddtion);
		TalentStack.Add (BeParryedSkillAddtion);
		TalentStack.Add (OwnSkillAddtion);
		TalentStack.Add (SkillAddtion);
		TalentStack.Add (DefendAddtion);
		TalentStack.Add (MoveBackAddtion);
		TalentStack.Add (TalentBackAddting);
		TalentStack.Add (DefendTalentBackAddting);
		TalentStack.Add (DTSstr);
		clear_attack_addtion ();
		DTSstr = string.Empty;
	}



	/// <summary>
	/// Restores in reverse push order. The two talent fragments get their saved text in front of
	/// what the caller just stored; every other fragment, and the script, is replaced by its saved
	/// value.
	/// </summary>
	private void pop_all_string_value(){
		DTSstr = TalentStack [TalentStack.Count - 1];
		TalentStack.RemoveAt (TalentStack.Count - 1);
		DefendTalentBackAddting = TalentStack [TalentStack.Count - 1] + DefendTalentBackAddting;
		TalentStack.RemoveAt (TalentStack.Count - 1);
		TalentBackAddting = TalentStack [TalentStack.Count - 1] + TalentBackAddting;
		TalentStack.RemoveAt (TalentStack.Count - 1);
		MoveBackAddtion = TalentStack [TalentStack.Count - 1];
		TalentStack.RemoveAt (TalentStack.Count - 1);
		DefendAddtion = TalentStack [TalentStack.Count - 1];
		TalentStack.RemoveAt (TalentStack.Count - 1);
		SkillAddtion = TalentStack [TalentStack.Count - 1];
		TalentStack.RemoveAt (TalentStack.Count - 1);

		OwnSkillAddtion = TalentStack [TalentStack.Count - 1];
		TalentStack.RemoveAt (TalentStack.Count - 1);
		BeParryedSkillAddtion = TalentStack [TalentStack.Count - 1];
		TalentStack.RemoveAt (TalentStack.Count - 1);
		BeParryedAddtion = TalentStack [TalentStack.Count - 1];
		TalentStack.RemoveAt (TalentStack.Count - 1);
		ParrySkillAddtion = TalentStack [TalentStack.Count - 1];
		TalentStack.RemoveAt (TalentStack.Count - 1);
		ParryAddtion = TalentStack [TalentStack.Count - 1];
		TalentStack.RemoveAt (TalentStack.Count - 1);
		BuffAddting = TalentStack [TalentStack.Count - 1];
		TalentStack.RemoveAt (TalentStack.Count - 1);
		
		DefinedHpDropAddtion = TalentStack [TalentStack.Count - 1];
		TalentStack.RemoveAt (TalentStack.Count - 1);
	}

	/**
	 * 处理攻击掉血
	 */
	public virtual void attack (JSONNode card, JSONNode defend_card, JSONNode _execute, string _skill, bool _isFarAttack)
	{
		// Selects the attacker so the moveto and animation commands below act on it.
		_DTSstr.Append ("get " + dts_card_type (card) + " " + (string)card ["site"] + "; \n");
		string _selfposition = db_get ("sg_skill", "selfposition", "id = " + _skill);
		int _gotoCardLocation = defend_card ["site"].AsInt;
		// selfposition "0" moves to the front of the target's site, "3" moves back-row sites 3–5
		// to 0–2, "2" and "4" go to the centre, and "1" stays put. For example, target site 4 with
		// "3" gives "moveto ownf 1" for an attacker-side card.
		switch (_selfposition) {
		case "0":
			
			_DTSstr.Append ("moveto " + dts_card_type (card) + "f " + _gotoCardLocation + " 0.1; \n");
			_DTSstr.Append ("wait 0.15; \n");
			break;
		case "2":
			_DTSstr.Append ("moveto center 1 0.1; \n");
			_DTSstr.Append ("wait 0.15; \n");
			break;
		case "3":
			if (_gotoCardLocation >= 3) {
				_gotoCardLocation = _gotoCardLocation - 3;
			}
			_DTSstr.Append ("moveto " + dts_card_type (card) + "f " + _gotoCardLocation + " 0.1; \n");
			_DTSstr.Append ("wait 0.15; \n");
			break;
		case "4":
			//攻击后横跳
			_DTSstr.Append ("moveto center 1 0.1; \n");
			_DTSstr.Append ("wait 0.15; \n");
			break;
		}
		// Any skill that moves the attacker queues a return, played at the end of the attack.
		if (_selfposition != "1") {
			MoveBackAddtion += "get " + dts_card_type (card) + " " + (string)card ["site"] + "; \n";
			MoveBackAddtion += "moveback 0.2; \n";
		}
		
		//是否爆大头
		if (db_get ("sg_skill", "type", "id = " + _skill) == "2") {
			_DTSstr.Append ("//爆大头\n");
			diao_bao_big_head(card, defend_card, _execute, _skill, _isFarAttack);
			SkillAddtionTime = 1.0f;
		}
		
		// The power effect plays on the attacker unless it is "fx_0", followed by a wait for its
		// sg_fx_time duration (1 second when none is found).
		string _spower = db_get ("sg_skill", "power", "id = " + _skill);
		string _spowerTime = get_fx_time (_spower);
		if (_spower != "fx_0") {
			_DTSstr.Append (skill (card, card, _execute, _skill, false,true, _spower));
			_DTSstr.Append ("wait " + _spowerTime + "; \n");
		}
		
		string _Act = db_get ("sg_skill", "action", "id = " + _skill);
		// Each action has its own animation wait. "a11" flashes to the target's site instead of
		// animating, and an unknown action falls back to a1.
		switch (_Act) {
			case "a1":
				_DTSstr.Append ("animation \"a1\"; \n");
				CardAnimationWait = 0.37f;
				_DTSstr.Append("wait " + CardAnimationWait + ";\n");
				break;
			case "a2":
				_DTSstr.Append ("animation \"a2\"; \n");
				CardAnimationWait = 0.36f;
				_DTSstr.Append("wait " + CardAnimationWait + ";\n");
				break;
			case "a3":
				_DTSstr.Append ("animation \"a3\"; \n");
				CardAnimationWait = 0.39f;
				_DTSstr.Append("wait " + CardAnimationWait + ";\n");
				break;
			case "a4":
				_DTSstr.Append ("animation \"a4\"; \n");
				CardAnimationWait = 0.4f;
				_DTSstr.Append("wait " + CardAnimationWait + ";\n");
				break;
			case "a11":
				_DTSstr.Append ("flash " + dts_card_type (card) + " " + (string)defend_card ["site"] + "; \n");
				CardAnimationWait = 0.6f;
				_DTSstr.Append("wait " + CardAnimationWait + ";\n");
				break;
			default:
				_DTSstr.Append ("animation \"a1\"; \n");
				CardAnimationWait = 0.37f;
				_DTSstr.Append("wait " + CardAnimationWait + ";\n");
				break;
		}
		
		//震动屏幕
		_DTSstr.Append (shock_camera (_skill));
		
		string attack_skill_name = get_attack_skill_name (_skill);
		
		//额外技能效果
		string _effectpoint = db_get ("sg_skill", "effectpoint", "id = " + _skill);
		// effectpoint 1 plays the attack effect on the attacker, 3 centres it on the target's
		// side, and 4 flies it across; effectpoint 2 is handled in defend.
		if (_effectpoint == "1") {
			OwnSkillAddtion += skill (card, card, _execute, _skill, false, true, attack_skill_name);
		}else if( _effectpoint == "3") {	
			OwnSkillAddtion += skill_middle (defend_card, attack_skill_name, _skill);
		}else if( _effectpoint == "4"){
			OwnSkillAddtion += skill_big_bird_fly(card,defend_card,attack_skill_name);
		}		
	}
	
	/**
	 * 处理合击（点杀+平砍技能）
	 */
	public virtual void co_attack (JSONNode card, JSONNode defend_card, JSONNode _execute, string _skill, bool _isFarAttack)
	{
		// Partners come from get_joint_hero for the attacker's side; the first partner moves
		// before the attacker, and a second one moves only when the skill moves at all. Index 0
		// throws when no partner survives.
		ArrayList _anotherCardHeroId = get_joint_hero (dts_card_type (card), _skill);
		int _coSkillHeroCount = _anotherCardHeroId.Count;
		string _anotherHeroId = (string)_anotherCardHeroId [0];
		JSONNode _anotherCard = get_survival_card (_anotherHeroId);
		
		string _selfposition = db_get ("sg_skill", "selfposition", "id = " + _skill);
		int _gotoCardLocation = defend_card ["site"].AsInt;
		
		//第一个攻击者前端
		_DTSstr.Append ("get " + dts_card_type (_anotherCard) + " " + (string)_anotherCard ["site"] + "; \n");
		co_attack_move (_anotherCard, _selfposition, _gotoCardLocation, _DTSstr);
		
		//回去。
		if (_selfposition != "1") {
			MoveBackAddtion += "get " + dts_card_type (card) + " " + (string)card ["site"] + "; \n";
			MoveBackAddtion += "moveback 0.2; \n";
			
			MoveBackAddtion += "get " + dts_card_type (_anotherCard) + " " + (string)_anotherCard ["site"] + "; \n";
			MoveBackAddtion += "moveback 0.2; \n";
			
			//第二个或者第三个攻击者前端
			if (_coSkillHeroCount > 1) {
				_anotherHeroId = (string)_anotherCardHeroId [1];
				_anotherCard = get_survival_card (_anotherHeroId);
				
				_DTSstr.Append ("get " + dts_card_type (_anotherCard) + " " + (string)_anotherCard ["site"] + "; \n");
				co_attack_move (_anotherCard, _selfposition, _gotoCardLocation, _DTSstr);
				
				//回去。
				MoveBackAddtion += "get " + dts_card_type (_anotherCard) + " " + (string)_anotherCard ["site"] + "; \n";
				MoveBackAddtion += "moveback 0.2; \n";
			}
		}
		
		// The attacker moves last, so the animation commands below act on it.
		_DTSstr.Append ("get " + dts_card_type (card) + " " + (string)card ["site"] + "; \n");
		co_attack_move (card, _selfposition, _gotoCardLocation, _DTSstr);
		
		//是否爆大头
		if (db_get ("sg_skill", "type", "id = " + _skill) == "2") {
			_DTSstr.Append ("//爆大头\n");
			diao_bao_big_head(card, defend_card, _execute, _skill, _isFarAttack);
			SkillAddtionTime = 1.0f;
		}
		
		string _spower = db_get ("sg_skill", "power", "id = " + _skill);
		string _spowerTime = get_fx_time (_spower);
		if (_spower != "fx_0") {
			_DTSstr.Append (skill (card, card, _execute, _skill, false,true, _spower));
			_DTSstr.Append ("wait " + _spowerTime + "; \n");
			// The extra power effect plays on whichever partner _anotherCard refers to at this
			// point.
			_DTSstr.Append (skill (_anotherCard, _anotherCard, _execute, _skill, false,true, _spower));
			_DTSstr.Append ("wait " + _spowerTime + "; \n");
			if (_coSkillHeroCount > 1) {
				_DTSstr.Append (skill (_anotherCard, _anotherCard, _execute, _skill, false,true, _spower));
				_DTSstr.Append ("wait " + _spowerTime + "; \n");
			}
		}
		
		string _Act = db_get ("sg_skill", "action", "id = " + _skill);
		switch (_Act) {
			case "a1":
				_DTSstr.Append ("animation \"a1\"; \n");
				CardAnimationWait = 0.37f;
				_DTSstr.Append("wait " + CardAnimationWait + ";\n");
				break;
			case "a2":
				_DTSstr.Append ("animation \"a2\"; \n");
				CardAnimationWait = 0.36f;
				_DTSstr.Append("wait " + CardAnimationWait + ";\n");
				break;
			case "a3":
				_DTSstr.Append ("animation \"a3\"; \n");
				CardAnimationWait = 0.39f;
				_DTSstr.Append("wait " + CardAnimationWait + ";\n");
				break;
			case "a4":
				_DTSstr.Append ("animation \"a4\"; \n");
				CardAnimationWait = 0.4f;
				_DTSstr.Append("wait " + CardAnimationWait + ";\n");
				break;
			case "a11":
				_DTSstr.Append ("flash " + dts_card_type (card) + " " + (string)defend_card ["site"] + "; \n");
				CardAnimationWait = 0.6f;
				_DTSstr.Append("wait " + CardAnimationWait + ";\n");
				break;
			default:
				_DTSstr.Append ("animation \"a1\"; \n");
				CardAnimationWait = 0.37f;
				_DTSstr.Append("wait " + CardAnimationWait + ";\n");
				break;
		}
		
		//震动屏幕
		_DTSstr.Append (shock_camera (_skill));
		
		string attack_skill_name = get_attack_skill_name (_skill);
		
		//额外技能效果
		string _effectpoint = db_get ("sg_skill", "effectpoint", "id = " + _skill);
		if (_effectpoint == "1") {
			OwnSkillAddtion += skill (card, card, _execute, _skill, false, true, attack_skill_name);
		}else if( _effectpoint == "3") {	
			OwnSkillAddtion += skill_middle (defend_card, attack_skill_name, _skill);
		}else if( _effectpoint == "4"){
			OwnSkillAddtion += skill_big_bird_fly(card,defend_card,attack_skill_name);
		}		
	}
	
	//点杀移动
	private void co_attack_move (JSONNode card, string _selfposition, int _gotoCardLocation, StringBuilder _DTSstr)
	{
		// The builder parameter hides the field of the same name, so moves are written to the
		// builder the caller passes in.
		switch (_selfposition) {
		case "0":
			_DTSstr.Append ("moveto " + dts_card_type (card) + "f " + _gotoCardLocation + " 0.1; \n");
			_DTSstr.Append ("wait 0.15; \n");
			break;
		case "2":
			_DTSstr.Append ("moveto center 1 0.1; \n");
			_DTSstr.Append ("wait 0.15; \n");
			break;
		case "3":
			if (_gotoCardLocation >= 3) {
				_gotoCardLocation = _gotoCardLocation - 3;
			}
			_DTSstr.Append ("moveto " + dts_card_type (card) + "f " + _gotoCardLocation + " 0.1; \n");
			_DTSstr.Append ("wait 0.15; \n");
			break;
		case "4":
			//攻击后横跳
			_DTSstr.Append ("moveto center 1 0.1; \n");
			_DTSstr.Append ("wait 0.15; \n");
			break;
		}
	}
	
	//爆大头特效
	private void diao_bao_big_head (JSONNode card, JSONNode defend_card, JSONNode _execute, string _skill, bool _isFarAttack)
	{
		// The default big-head picture comes from quanjiangpic2; a non-empty dress replaces it
		// through HeroIconUtil and sets _over, which later blocks the dedicated single-hero
		// effects.
		string cardHeadSprite = db_get ("sg_hero", "quanjiangpic2", "id = " + card ["hero_id"].Value);
		JSONNode _wear=null;
		bool _over = false;
		_wear = card ["dress"];
		if(_wear!=null && _wear.Count > 0)
		{
			cardHeadSprite = HeroIconUtil.getQuanjiangPicByOther (card["dress"]["ids"][0].AsInt, card["gender"].AsInt,_parent._root);
			_over = true;
		}

		string stars = db_get ("sg_hero", "stars", "id = " + card ["hero_id"].Value);
		cardHeadSprite=cardHeadSprite.Trim ();
		string voice = clean (db_get ("sg_skill", "skillvoice", "id= " + _skill));

		// The full-screen effect needs stars 5–9 or one of the listed hero ids; otherwise only a
		// skill-name label appears above the attacker.
		if (is_play_bighead (stars , card ["hero_id"].Value)) {
			// Joint skills use zhanjiangpic portraits. A non-empty member2 in sg_joint selects the
			// three-portrait effect, which places the second partner's portrait first.
			if (is_co_fight_skill (_skill)) {
				ArrayList _coSkillHeroId = get_joint_hero (dts_card_type (card), _skill);
				cardHeadSprite = db_get ("sg_hero", "zhanjiangpic", "id = " + card ["hero_id"].Value);
				string anotherCardHeadSprite = db_get ("sg_hero", "zhanjiangpic", "id = " + _coSkillHeroId [0]);
				_DTSstr.Append ("map dark; \n");
				if(!is_3_co_fight_skill (_skill)) {
					_DTSstr.Append ("fx add Fx_hejidatou2; \n");
					_DTSstr.Append ("fx location_position 0 0 0; \n");
					_DTSstr.Append ("fx dtime 3; \n");
					_DTSstr.Append ("fx heji2 " + cardHeadSprite + " " + anotherCardHeadSprite + " " +
						_parent._root.getLanguageByCode (11109) + db_get ("sg_skill", "name", "id = " + _skill) + "; \n");
					_DTSstr.Append ("fx run; \n");
					
					//音效
					_DTSstr.Append (add_fx_sound ("nuqitouxiang"));
					
					_DTSstr.Append ("fx add Fx_SkillVoice; \n");
					_DTSstr.Append ("fx location_position 0 0 0; \n");
					_DTSstr.Append ("fx voice " + voice + "\n");
					_DTSstr.Append ("fx dtime "+ get_voice_length(voice) +"; \n");
					_DTSstr.Append ("fx run; \n");
					_DTSstr.Append ("wait 0.79; \n");
				} else {
					string anotherCardHeadSprite2 = db_get ("sg_hero", "zhanjiangpic", "id = " + _coSkillHeroId [1]);
					_DTSstr.Append ("fx add Fx_hejidatou3; \n");
					_DTSstr.Append ("fx location_position 0 0 0; \n");
					_DTSstr.Append ("fx dtime 3; \n");
					_DTSstr.Append ("fx heji3 " + anotherCardHeadSprite2 + " "  + cardHeadSprite + " " + anotherCardHeadSprite + " " +
						_parent._root.getLanguageByCode (11109) + db_get ("sg_skill", "name", "id = " + _skill) + "; \n");
					_DTSstr.Append ("fx run; \n");
					
					//音效
					_DTSstr.Append (add_fx_sound ("nuqitouxiang"));
					
					_DTSstr.Append ("fx add Fx_SkillVoice; \n");
					_DTSstr.Append ("fx location_position 0 0 0; \n");
					_DTSstr.Append ("fx voice " + voice + "\n");
					_DTSstr.Append ("fx dtime "+ get_voice_length(voice) +"; \n");
					_DTSstr.Append ("fx run; \n");
					_DTSstr.Append ("wait 0.79; \n");
				}
			} else {
				// Undressed heroes from the two listed id groups get their own effect with a 1.8
				// or 2.4 second hold; everyone else gets DiaoBaoBigHead for 1.333 seconds.
				string _k=string.Empty;
				string _time="1.333";
				if(new_bighead_hero(new string[] { "20001","20101","20102","20103" },card["hero_id"].Value))
				{
					_k="diaobao_nanzhu";
					_time="1.8";
				}
				else if(new_bighead_hero(new string[] { "20002","20201","20202","20203" },card["hero_id"].Value))
				{
					_k="diaobao_nvzhu";
					_time="2.4";
				}
				if (_k!=string.Empty&&_over==false) {
					_DTSstr.Append ("map dark; \n");
					_DTSstr.Append ("fx add "+_k+"; \n");
					_DTSstr.Append ("fx location_position 0 0 0; \n");
					_DTSstr.Append ("fx dtime "+_time+"; \n");
					_DTSstr.Append ("fx "+_k+" "+ db_get ("sg_skill", "name", "id = " + _skill) + ";\n"); 
					_DTSstr.Append ("fx run; \n");
					_DTSstr.Append ("fx add Fx_SkillVoice; \n");
					_DTSstr.Append ("fx location_position 0 0 0; \n");
					_DTSstr.Append ("fx voice " + voice + "\n");
					_DTSstr.Append ("fx dtime "+ get_voice_length(voice) +"; \n");
					_DTSstr.Append ("fx run; \n");
					_DTSstr.Append ("wait "+_time+"; \n");
				}else{
					_DTSstr.Append ("map dark; \n");
					_DTSstr.Append ("fx add DiaoBaoBigHead; \n");
					_DTSstr.Append ("fx location_position 0 0 0; \n");
					_DTSstr.Append ("fx dtime 1.333; \n");
					_DTSstr.Append ("fx diaobao " + cardHeadSprite + " " + db_get ("sg_skill", "name", "id = " + _skill) + "; \n");
					_DTSstr.Append ("fx run; \n");
					
					_DTSstr.Append ("fx add Fx_SkillVoice; \n");
					_DTSstr.Append ("fx location_position 0 0 0; \n");
					_DTSstr.Append ("fx voice " + voice + "\n");
					_DTSstr.Append ("fx dtime "+ get_voice_length(voice) +"; \n");
					_DTSstr.Append ("fx run; \n");
					//音效
					_DTSstr.Append (add_fx_sound ("nuqitouxiang"));
					
					_DTSstr.Append ("wait 1.333; \n");
				}
			}
		} else {
			_DTSstr.Append ("fx add skill_word; \n");
			_DTSstr.Append ("fx location_card " + dts_card_type (card) + " " + (string)card ["site"] + "; \n");
			_DTSstr.Append ("fx blood " + db_get ("sg_skill", "name", "id = " + _skill) + "; \n");
			_DTSstr.Append ("fx dtime 1.5; \n");
			_DTSstr.Append ("fx run; \n");
		}
	}

    //获得音效时间
    private float get_voice_length(string _voice)
    {
        // Returns the clip length in seconds, or 0 when the skill voice clip does not load.
        float _result = 0f;
        AudioClip _audioEff = SceneConfig.instance().LoadAudioClip("Sounds/skillvoice/" + _voice);
        if (_audioEff)
        {
            _result = _audioEff.length;
        }

        return _result;
    }
	
	//取得合击将军
	private ArrayList get_joint_hero (string _type, string _skill)
	{
		// member1 and optional member2 are comma lists of hero ids. Each id is added once per
		// surviving card of the given side with that hero_id. For example, member1 "101,102" with
		// only 102 alive on that side gives ["102"].
		string hero1Ids = db_get ("sg_joint", "member1", "skillid = " + _skill);
		string hero2Ids = db_get ("sg_joint", "member2", "skillid = " + _skill);
		string[] heros = hero1Ids.Split (",".ToCharArray ());
		ArrayList _cHeroid = new ArrayList ();
		for (int i = 0; i < heros.Length; i++) {
			foreach (JSONNode _card in AllSurvivalHero.Childs) {
				if (_type == dts_card_type (_card) && heros [i].Equals (_card ["hero_id"].Value)) {
					_cHeroid.Add (heros [i]);
				}
			}
		}
		if (hero2Ids.Length != 0) {
			string[] heros1 = hero2Ids.Split (",".ToCharArray ());
			for (int j = 0; j < heros1.Length; j++) {
				foreach (JSONNode _card in AllSurvivalHero.Childs) {
					if (_type == dts_card_type (_card) && heros1 [j].Equals (_card ["hero_id"].Value)) {
						_cHeroid.Add (heros1 [j]);
					}
				}
			}
		}
		return _cHeroid;
	}
	
	//取得生存卡牌
	private ArrayList get_survival_hero ()
	{
		// Lists hero_id values of surviving cards in child order, from both sides.
		ArrayList _temp = new ArrayList ();
		for (int i = 0; i < AllSurvivalHero.Count; i++) {
			_temp.Add (AllSurvivalHero [i] ["hero_id"].Value);
		}
		return _temp;
	}
	
	//根据国籍查将军列表
	private string[] get_herosId (string _heroprofit)
	{
		// Collects the id column of every sg_hero row matching the heroprofit condition.
		JSONArray _heros = db_get_all ("sg_hero", "heroprofit = " + _heroprofit);
		string[] _cHeroid = new string[_heros.Count];
		for (int i = 0; i < _heros.Count; i++) {
			_cHeroid [i] = (string)_heros [i] ["id"];
		}
		return _cHeroid;
	}
	
	//根据将军id取得卡牌
	private JSONNode get_survival_card (string _heroId)
	{
		// Returns the first surviving card with this hero_id from either side, or null if none
		// matches.
		for (int i = 0; i < AllSurvivalHero.Count; i++) {
			if (AllSurvivalHero [i] ["hero_id"].Value == _heroId) {
				return AllSurvivalHero [i];
			}
		}
		return null;
	}
	
	//判断卡片是否存在
	private bool is_card_exist (string card_id)
	{
		// Matches by card id, not hero_id.
		for (int i = 0; i < AllSurvivalHero.Count; i++) {
			if (card_id == AllSurvivalHero [i] ["id"].Value) {
				return true;
			}
		}
		return false;
	}
	
	//判断是否可以合击
	private bool can_co_fight (string[] _coHeros)
	{
		// Returns true for an empty array, since no required card is missing.
		for (int i = 0; i < _coHeros.Length; i++) {
			if (!is_card_exist (_coHeros [i])) {
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Lazily loaded map from joint_skill_id to joint over all sg_hero rows, where the first row
	/// for each key wins.
	/// </summary>
	private Dictionary<string, string> joint;
	
	private void get_all_joint ()
	{
		if (joint == null) {
			joint = new Dictionary<string, string> ();
			joint = db_get ("sg_hero", "joint_skill_id,joint");
		}
	}
	
	/// <summary>
	/// A skill counts as joint when any hero row lists it as its joint_skill_id.
	/// </summary>
	private bool is_co_fight_skill (string _skill)
	{
		get_all_joint ();
		if (joint.ContainsKey (_skill)) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// A non-empty member2 marks a three-hero joint skill.
	/// </summary>
	private bool is_3_co_fight_skill (string _skill)
	{
		string hero1Ids = db_get ("sg_joint", "member2", "skillid=" + _skill);
		if(hero1Ids.Length==0){
			return false;
		}
		return true;
	}
	private string member2_id (string _skill)
	{
		string hero1Ids = db_get ("sg_joint", "member2", "skillid=" + _skill);
		string _isIdcm = string.Empty;
		return _isIdcm;
	}
	
	/// <summary>
	/// Star values are compared as strings, so only "5" to "9" match, alongside the listed hero
	/// ids.
	/// </summary>
	private bool is_play_bighead (string _start, string _heroid)
	{
		if (_start == "5" || _start == "6"|| _start == "7" || _start == "8" || _start == "9") {
			return true;
		}
		if (_heroid == "20001" || _heroid == "20002") {
			return true;
		}
		if (_heroid == "20101" || _heroid == "20102" || _heroid == "20103") {
			return true;
		}
		if (_heroid == "20201" || _heroid == "20202" || _heroid == "20203") {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Linear search for an exact id match.
	/// </summary>
	private bool new_bighead_hero (string[] _ids,string _heroid)
	{
		for (int i = 0; i < _ids.Length; i++) {
			if(_heroid==_ids[i])
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Only skills of type 2 shake the camera; others add nothing.
	/// </summary>
	private string shock_camera (string _skill)
	{
		if (db_get ("sg_skill", "type", "id = " + _skill) == "2") {
			return "camera animation \"shock\";\n";
		}
		return string.Empty;
	}
	
	/**
	 * 处理防守方受击的表现
	 */
	public virtual void defend (JSONNode card, JSONNode defend_card, JSONNode _execute,string _skill, bool _isFarAttack)
	{
		// Effects are added only when the entry has a real value: effectpoint 2 plays the attack
		// effect on the defender, and the damage effect always goes into SkillAddtion with the
		// near/far flag.
		string defend_skill_name = string.Empty;
		//防守方特效
		if (!json_is_null (_execute ["value"])) {
			string _effectpoint = db_get ("sg_skill", "effectpoint", "id = " + _skill);
			
			if (_effectpoint == "2") {
				defend_skill_name = get_attack_skill_name (_skill);
				OwnSkillAddtion += skill (card, defend_card, _execute, _skill, false, true, defend_skill_name);
			}
			
			defend_skill_name = get_defend_skill_name (_skill);
			SkillAddtion += skill (card, defend_card, _execute, _skill, _isFarAttack, true, defend_skill_name);
		}
		
		
		//掉血
		
		//非恢复性的技能！
		if (is_heath_skill (_skill)) {
			
		} else if (!json_is_null (_execute ["value"])) {
			// Reached only for skills whose attacktype is not "2" and with a non-null value;
			// healing skills get no hit reaction.
			DefendAddtion += "get " + dts_card_type (defend_card) + " " + (string)defend_card ["site"] + "; \n";
			
			
			// When the attacker is on the enemy side the reaction name gets "_b", so an unaction X
			// becomes X_b.
			string unActStr = db_get ("sg_skill", "unaction", "id = " + _skill);
			if (dts_card_type(card) == "enemy") {
				unActStr += "_b";
			}
			DefendAddtion += "animation \"" + unActStr + "\"; \n";
            //数据存在？ 并且不为空 
            if (!json_is_null(_execute["value"]["hp"]) && _execute["value"]["hp"] != null)
            {
                // Hit number, dodge word and crit word are added separately; crit goes with the
                // attacker's extras, not the defender's.
                DefendAddtion += drop_blood(dts_card_type(defend_card), (string)defend_card["site"], (string)_execute["value"]["hp"], _skill);
            }
            if (!json_is_null(_execute["value"]["miss"]) &&_execute["value"]["miss"] != null)
            {
                DefendAddtion += skill(card, defend_card, _execute, _skill, false, true, "buffword/shanbi2");
            }
            if (_execute["value"]["crit"].AsInt == 1)
            {
                OwnSkillAddtion += skill(card, defend_card, _execute, _skill, false, true, "buffword/baoji2");
            }
		}
		
		//格挡
		
		
		if (!json_is_null (_execute ["value"]) && _execute ["value"] ["parry"] != null && _execute ["value"] ["parry"].AsInt == 1) {
			// A parry needs value.parry equal to 1; each parrytargets key then runs be_parry with
			// the defender as the card and that target as the one hit back.
			ParryAddtion += "wait 0.5; \n";
			ParryAddtion += "get " + dts_card_type (defend_card) + " " + (string)defend_card ["site"] + "; \n";
			ParryAddtion += "animation \"a3\"; \n";
			ParrySkillAddtion += skill (card, defend_card, _execute, _skill, false, true, "heffect_10");
			
			ParrySkillAddtion += skill (card, defend_card, _execute, _skill, false, true, "buffword/gedang2");
			
			ParrySkillAddtion += skill (card, defend_card, _execute, _skill, false, true, "meffect_31");
			
			JSONNode _parryTargets = _execute ["parrytargets"];
			for (int j = 0; j < _parryTargets.Count; j++) {
				string _parryTarget = (string)_parryTargets [j];
				JSONNode _parryCard = AllHero [_parryTarget];
				
				be_parry (defend_card, _parryCard, _execute, _skill, _isFarAttack);
			}
		}
        // Defender talents are rendered like attacker talents, into DefendTalentBackAddting.
        if (_execute["talent"] != null)
        {
            push_all_string_value();
            talent_one_round(_execute);
            DefendTalentBackAddting = DTSstr;
            pop_all_string_value();
        }
		
		// Defender buffs join the same BuffAddting written after the parry block.
		if (_execute ["buff"] != null) {
				BuffAddting +=buff_effect(card,defend_card,_execute ,_skill, _isFarAttack);
		}
	}

	/// <summary>
	/// Builds a get plus an "a0" animation for every card with health above 0.
	/// </summary>
	private string stop_all_animation () {
		string allStopStr = string.Empty;
		foreach (JSONNode _card in AllHero.Childs) {
			if (_card ["health"].AsDouble > 0) {
				allStopStr += "get " + dts_card_type (_card) + " " + (string)_card ["site"] + "; \n";
				allStopStr += "animation a0;\n";
			}
		}
		return allStopStr;
	}

	/// <summary>
	/// Takes the first element of each buffall entry into a quoted, comma-terminated list. For
	/// example, [[3],[8]] produces set buff_clear "3,8," on the card.
	/// </summary>
	private string keep_buff(JSONNode card,JSONNode defend_card,JSONNode _execute,string _skill, bool _isFarAttack)
	{
		string buff_add = string.Empty;
		JSONNode _buffall = _execute["buffall"];
		string strbuffs = "\"";
		for (int i = 0; i < _buffall.Count; i++) {
			string _buff_id = (string)_buffall[i][0];
			strbuffs+=_buff_id +",";
		}
		strbuffs+="\"";
		

		return "get "+dts_card_type(card)+" "+(string)card["site"] + "; \n"+"set buff_clear "+strbuffs+";\n";
	}

	/// <summary>
	/// Each buff entry is [id, values, rounds]. The sg_buff effect is a comma list whose items may
	/// hold pipe-separated parts, and the last part is the fx name. Example: effect "a|b,c" with
	/// rounds 2 gives set buff_add b and set buff_add c on the defender.
	/// </summary>
	private string buff_effect(JSONNode card,JSONNode defend_card,JSONNode _execute,string _skill, bool _isFarAttack){
		string buff_add = string.Empty;
		JSONNode _buffs = _execute ["buff"];
		for (int i = 0; i < _buffs.Count; i++) {
			string _buff_id = (string)_buffs [i] [0];
			JSONNode _buff_values = _buffs [i] [1];
			string _buff_round = (string)_buffs [i] [2];
			string fxStr = db_get ("sg_buff", "effect", "id = " + _buff_id);
			fxStr = fxStr.Trim();
			
            if(fxStr != string.Empty)
			{
				string[] fxStrList = fxStr.Split (",".ToCharArray ());
				for (int j = 0; j < fxStrList.Length; j++) {
					string[] fxStrList1 = fxStrList [j].Split ("|".ToCharArray ());
					int loop = -1;
					string fxName = fxStrList1 [fxStrList1.Length - 1];
					// Rounds must parse as an integer or int.Parse throws. A positive count
					// attaches a lasting buff; zero or less plays a one-off fx at the card.
					int _nums = int.Parse (_buff_round);
					if (_nums > 0) {
						buff_add += "get " + dts_card_type (defend_card) + " " + (string)defend_card ["site"] + "; \n";
						buff_add += "set buff_add " + fxName + ";\n";
					} else if (loop >= -1) {
						buff_add += "fx add " + fxName + ";\n";
						buff_add += "fx location_card " + dts_card_type (defend_card) + " " + (string)defend_card ["site"] + "; \n";
						buff_add += "fx run;\n";
						
						
					}
					
				}
			}
			//buff特效
			string _buff_type = db_get ("sg_buff", "type", "id = " + _buff_id);
			// A few buff types also show a floating word effect on the defender.
			switch (_buff_type){
				case "49"://怒气加
					buff_add += skill (card,defend_card,_execute ,_skill, false, true, "buffword/nuqijia2");
					break;
				case "71"://怒气减
					buff_add += skill (card,defend_card, _execute ,_skill, false, true, "buffword/nuqijian2");
					break;
				case "56"://中毒
					buff_add += skill (card,defend_card, _execute ,_skill, false, true, "buffword/zhongdu2");
					break;
				case "65"://灼烧
					buff_add += skill (card,defend_card, _execute ,_skill, false, true, "buffword/zhuoshao2");
					break;
				case "27"://反击
					buff_add += skill (card,defend_card, _execute ,_skill, false, true, "buffword/fanji2");
					break;
			}
			//数据存在？ 并且不为空 
			if (!json_is_null(_buff_values)){
				if (_buff_values ["hp"] != null) {
					buff_add += drop_blood (dts_card_type (defend_card), (string)defend_card ["site"], (string)_buff_values ["hp"],_skill);
				}	
				buff_add+=number_change(defend_card,_buff_values);
			}
		}
		return buff_add;

	}

	/**
	 * 被格挡了
	 */
	public virtual void be_parry (JSONNode card, JSONNode defend_card, JSONNode _execute,string _skill, bool _isFarAttack)
	{
		// The hit-back reaction is written only once per attack; enemy-side cards use "a6" and
		// own-side cards "a6_b".
		if (BeParryedSkillAddtion == string.Empty) {
			BeParryedSkillAddtion += "get " + dts_card_type (defend_card) + " " + (string)defend_card ["site"] + "; \n";
			if (dts_card_type (defend_card) == "enemy") {
				BeParryedSkillAddtion += "animation \"a6\"; \n";
			} else {
				BeParryedSkillAddtion += "animation \"a6_b\"; \n";
			}
		}
		
		// An empty skill id makes drop_blood skip the hitnum lookup; parryvalue.hp is the damage,
		// and its changes also apply to the card.
		BeParryedAddtion += drop_blood (dts_card_type (defend_card), (string)defend_card ["site"], (string)_execute ["parryvalue"] ["hp"],string.Empty);
		BeParryedAddtion += "wait 0.2; \n";
        BeParryedAddtion += number_change(defend_card, _execute["parryvalue"]);
	}

	
	/**
	 * 掉血的表现
	 */
	public virtual string drop_blood (string cardStr, string cardSite, string hp,string _skill)
	{
		string drop_blood_str = string.Empty;
		
		int hitnum = 1;
		// "null" is treated like an empty id, leaving hitnum at 1.
		if (_skill != string.Empty && _skill != "null") {
			hitnum = int.Parse (db_get ("sg_skill", "hitnum", "id = " + _skill));
		} 
		// A non-negative hp plays the heal number and fx_jiaxue. A negative one picks bloodeffect
		// when hitnum is 1 and bloodeffect2 otherwise, then writes one hit with the whole amount.
		// Example: "-120" with hitnum 1 gives one bloodeffect showing -120 with delay 0.
		if (double.Parse (hp) >= 0) {
			drop_blood_str += "fx add bloodeffect3;\n";
			drop_blood_str += "fx location_card " + cardStr + " " + cardSite + ";\n";
			drop_blood_str += "fx blood " + hp + ";\n";
			drop_blood_str += "fx run;\n";
			drop_blood_str += "fx add fx_jiaxue;\n";
			string fxTimes = get_fx_time ("fx_jiaxue");
			drop_blood_str += "fx location_card " + cardStr + " " + cardSite + ";\n";
			drop_blood_str += "fx dtime " + fxTimes + "; \n";
			drop_blood_str += "fx run;\n";
			
		} else {
			string hitnumstr = (0.1f * (hitnum - 1)).ToString ();
			string effectname = "bloodeffect2";
			if (hitnum == 1) {
				effectname = "bloodeffect";
			}
			hitnum = 1;
			string hpdamge = System.Math.Floor ( double.Parse(hp)/ hitnum ).ToString ();
			for (int i = 0; i < hitnum; i++) {
				drop_blood_str = drop_blood_str + "fx add " + effectname + ";\n";
				drop_blood_str += "fx location " + cardStr + " " + cardSite + ";\n";
				drop_blood_str += "fx blood " + hpdamge + ";\n";
				drop_blood_str += "fx delay " + (i * 0.1f).ToString () + ";\n";
				if (i != 0) {
					drop_blood_str += "fx random_position;\n";
				}
				drop_blood_str += "fx run;\n";
			}
			float _time = 0.1f * hitnum;
			if (DropBloodAddtionTime < _time) {
				DropBloodAddtionTime = _time;
			}
		}

		return drop_blood_str;
	}

	
	/**
	 * 设置技能的
	 */
	public virtual string skill (JSONNode card, JSONNode defend_card, JSONNode _execute, string _skill, bool _isFarAttack)
	{
		// These overloads pass an empty effect name, which makes the full version return an empty
		// string.
		return skill (card, defend_card, _execute, _skill, _isFarAttack, false, string.Empty);
	}

	public virtual string skill (JSONNode card, JSONNode defend_card, JSONNode _execute, string _skill, bool _isFarAttack, bool _is_oncard)
	{
		return skill (card, defend_card, _execute, _skill, _isFarAttack,_is_oncard, string.Empty);
	}

	
	/// <summary>
	/// An empty name returns nothing. Skills 605 and 615 send their bolt effect from attacker to
	/// defender, forcing the bolt name by skill id; "xulilei" falls through to the normal path.
	/// </summary>
	public virtual string skill (JSONNode card, JSONNode defend_card, JSONNode _execute, string _skill, bool _isFarAttack,bool _is_oncard, string _skill_name)
	{
		string skill_str = string.Empty;
		if (_skill_name == string.Empty) {
			return string.Empty;
		}
		string fxTimes = get_fx_time (_skill_name);
		if(_skill == "605" || _skill == "615"){
			if(_skill_name == "xulilei"){
				//忽略
			}else if(_skill_name == "fx_nanzhubolt" ||  _skill_name == "fx_nvzhubolt"){
				if(_skill == "605"){
					_skill_name = "fx_nanzhubolt";
				}else{
					_skill_name = "fx_nvzhubolt";
				}
				skill_str = skill_str + "fx add " + _skill_name + "; \n";
				fxTimes = get_fx_time (_skill_name);
				skill_str = skill_str + "//特效605名字:" + _skill_name + "\n";
				skill_str += "fx location_card " + dts_card_type (card) + " " + (string)card ["site"] + "; \n";
				skill_str += "fx dtime 1; \n";
				skill_str += "fx role_skill_moveto " + dts_card_type (defend_card) + " " + (string)defend_card ["site"] + "; \n";
				skill_str = skill_str + "fx dtime " + fxTimes + " \n";
				skill_str += "fx run; \n";
				return skill_str;
			}
		}
		// Near path: "buffword/" names become the generic buffword fx playing the remaining name.
		// Placement follows _is_oncard, and the fx is turned toward its rotation only on enemy
		// targets with a non-zero rotation.
		if (!_isFarAttack) {
			if (_skill_name.IndexOf("buffword/")!=-1) {
                
                skill_str += "fx add buffword; \n";
				skill_str = skill_str + "fx animation \"" + _skill_name.Replace ("buffword/",string.Empty) + "\"; \n";
                skill_str += "fx delay 0.1; \n";
            } else {
				skill_str = skill_str + "fx add " + _skill_name + "; \n";
				skill_str += "log  isFarAttack; \n";
			}
			if (_is_oncard) {
				skill_str += "fx location_card " + dts_card_type (defend_card) + " " + (string)defend_card ["site"] + "; \n";
			} else {
				skill_str += "fx location " + dts_card_type (defend_card) + " " + (string)defend_card ["site"] + "; \n";
			}
			skill_str += "fx dtime 1; \n";
			string _skillRotationType = get_rotation_type (_skill_name);
			skill_str += "log  skillname:" + _skill_name + "     rot_type:" + _skillRotationType + "; \n";
			skill_str += "log  " + dts_card_type (defend_card) + "; \n";
			if (dts_card_type (defend_card) == "enemy" && _skillRotationType != "0") {
				skill_str = skill_str + "fx toward " + _skillRotationType + "; \n";
			}
		} else {
			// Far path: ball "1" flies a projectile from the attacker's site to the target; ball
			// "2" flies down the target's column, for example site 4 gives start 1 and end 4. Then
			// the named effect plays on the target after 0.3 seconds.
			if(SkillAddtionTime<0.2f){
				SkillAddtionTime=0.13f;	
			}
			string isball = db_get ("sg_skill", "ball", "id = " + _skill);
			string skill_ball = string.Empty;
			
	
			switch (isball) {
			case "0":
				
				break;
			case "1":
				skill_ball = db_get ("sg_skill", "attackball", "id = " + _skill);
				if (skill_ball != string.Empty) {
					skill_str = skill_str + "fx add " + skill_ball + "; \n";
					skill_str += "fx location_card " + dts_card_type (card) + " " + (string)card ["site"] + "; \n";
					skill_str += "fx rotation; \n";
					skill_str += "fx moveto " + dts_card_type (defend_card) + " " + (string)defend_card ["site"] + "; \n";
					skill_str = skill_str + "fx dtime " + fxTimes + " \n";
					skill_str += "fx run; \n";
				}
				break;
			case "2":
				skill_ball = db_get ("sg_skill", "attackball", "id = " + _skill);
				if (skill_ball != string.Empty) {
					
					
					string _targetStart = string.Empty;
					string _targetEnd = string.Empty;
					if (defend_card ["site"].Value == "0" || defend_card ["site"].Value == "3") {
						_targetStart = "0";
						_targetEnd = "3";
					}
					if (defend_card ["site"].Value == "1" || defend_card ["site"].Value == "4") {
						_targetStart = "1";
						_targetEnd = "4";
					}
					if (defend_card ["site"].Value == "2" || defend_card ["site"].Value == "5") {
						_targetStart = "2";
						_targetEnd = "5";
					}
					skill_str = skill_str + "fx add " + skill_ball + "; \n";
					skill_str += "fx location_card " + dts_card_type (card) + " " + _targetStart + "; \n";
					skill_str += "fx rotation; \n";
					skill_str += "fx moveto " + dts_card_type (defend_card) + " " + _targetEnd + "; \n";
					skill_str = skill_str + "\\skill_name " + _skill_name + " \n";
					skill_str = skill_str + "fx dtime " + fxTimes + " \n";
					skill_str += "fx run; \n";
				}
				break;
			}
			skill_str = skill_str + "fx add " + _skill_name + "; \n";
			if (_is_oncard) {
				skill_str += "fx location_card " + dts_card_type (defend_card) + " " + (string)defend_card ["site"] + "; \n";
			} else {
				skill_str += "fx location " + dts_card_type (defend_card) + " " + (string)defend_card ["site"] + "; \n";
			}
			skill_str += "fx delay 0.3;\n";
			skill_str += "fx dtime 1; \n";
		}
		
		
		skill_str += "fx run; \n";
		
		return skill_str;
	}

	/// <summary>
	/// Plays the effect at the centre when attacktarget is "13", otherwise at slot 1 or 4 of the
	/// defender's side. For example, site 5 gives "fx location enemy 4". Rotation applies only when
	/// the defender is own-side.
	/// </summary>
	public virtual string skill_middle (JSONNode defend_card, string _skill_name,string skill_id)
	{
		string skill_str = string.Empty;
		skill_str = skill_str + "fx add " + _skill_name + "; \n";
		string fxTimes = get_fx_time (_skill_name);
		string lr = string.Empty;
		if (dts_card_type (defend_card) == "own") {
			lr = "own";
		} else {
			lr = "enemy";
		}
		string attackTarget = db_get("sg_skill", "attacktarget", "id = "+skill_id);
		if (attackTarget == "13") {
			skill_str += "fx location center 1; \n";
		} else {
			int site = defend_card ["site"].AsInt;
			if (site < 3)
			{
				skill_str += "fx location " + dts_card_type(defend_card) + " 1; \n";
			}
			else
			{
				skill_str += "fx location " + dts_card_type(defend_card) + " 4; \n";
			}
		}
		skill_str = skill_str + "fx dtime " + fxTimes + " ; \n";
		string _skillRotationType = get_rotation_type (_skill_name);
		skill_str += "log  skillname:" + _skill_name + "     rot_type:" + _skillRotationType + "; \n";
		if (lr == "own" && _skillRotationType != "0") {
			skill_str = skill_str + "fx toward " + _skillRotationType + " ; \n//1\n";
		}
		skill_str += "fx run; \n";
		return skill_str;
	}
	
	/// <summary>
	/// Flies the effect from slot 4 on the attacker's side to slot 4 on the defender's side, then
	/// waits 0.8 seconds.
	/// </summary>
	public virtual string skill_big_bird_fly (JSONNode card, JSONNode defend_card, string _skill_name)
	{
		string skill_str = string.Empty;
		skill_str = skill_str + "fx add " + _skill_name + "; \n";
		skill_str += "fx location " + dts_card_type (card) + " 4; \n";
		skill_str += "fx rotation; \n";
		skill_str += "fx moveto " + dts_card_type (defend_card) + " 4; \n";
		skill_str += "fx dtime 1; \n";
		skill_str += "fx run; \n";
		skill_str += "wait 0.8; \n";
		
		return skill_str;
	}
	
	/// <summary>
	/// Returns one of two fixed effect names depending only on the far flag.
	/// </summary>
	public virtual string get_skill_name (string _skill, bool _isFarAttack)
	{
		if (!_isFarAttack) {
			return "V_fx_hurt_base";
		}
		return "V_fx_qiguanchanghong";
	}
	
	/// <summary>
	/// Looks up by quoted fx_id, and an empty result becomes "1" second.
	/// </summary>
	public virtual string get_fx_time (string _skill_name)
	{
		string fxTimes = db_get ("sg_fx_time", "time", "fx_id = \"" + _skill_name+"\"");
		if (fxTimes.Length == 0) {
			fxTimes = "1";
		}
		return fxTimes;
	}
	
	public virtual string get_attack_skill_name (string _skill)
	{
		return db_get ("sg_skill", "attackeffect", "id = " + _skill);
	}
	
	public virtual string get_defend_skill_name (string _skill)
	{
		return db_get ("sg_skill", "damageeffect", "id = " + _skill);
	}
	
	/// <summary>
	/// An empty name produces no sound; otherwise the sound plays with a 0.2 second delay.
	/// </summary>
	public virtual string add_fx_sound (string _Name)
	{
		if (_Name == string.Empty) {
			return string.Empty;
		}
		string _r = string.Empty;
		_r += "//特效音效\n";
		_r += "sound add " + _Name + ";\n";
		_r += "sound delay 0.2;\n";
		_r += "sound play;\n";
		return _r;
	}
	
	/// <summary>
	/// Only attacktype "2" counts as healing.
	/// </summary>
	public virtual bool is_heath_skill (string _skill)
	{
		if (db_get ("sg_skill", "attacktype", "id = " + _skill) != "2") {
			return false;
		}
		return true;
	}
	/**
	 * 计算是否有死去的怪物或者英雄,然后把他删除
	 */
	public virtual void count_die ()
	{
		List<string> die_card = new List<string> ();

        // AllHero must be a JSONClass. Its keys are copied into a list before the loop that
        // changes card entries and AllSurvivalHero.
        Dictionary<string, JSONNode>.KeyCollection ksb = (AllHero as JSONClass).m_Dict.Keys;
        foreach (string ks in ksb)
        {
            die_card.Add(ks);
        }
		for (int i = 0; i < die_card.Count; i++) {
			JSONNode _temp = AllHero [die_card [i]];
			// Only health of exactly 0 counts, so a card already set to -1 is skipped. A card
			// listed in the next sequence stays on the board.
			if (_temp ["health"].AsDouble == 0 && !is_live_in_next_round (die_card [i])) {
				_DTSstr.Append ("get " + dts_card_type (_temp) + " " + (string)_temp ["site"] + "; \n");
				_DTSstr.Append ("animation \"a7\"; \n");
				_DTSstr.Append ("delete_after " + AniTime_die + "; \n");
				// Marking -1 keeps the card from dying twice and is what show_elite_panel and
				// elite_relive_card look for.
				_temp ["health"].AsDouble = -1;
				AllSurvivalHero.Remove (_temp ["id"].Value);
				// Drop effects follow enemy deaths in order until the total is reached; for
				// example, with a total of 2 and three enemy deaths, only the first two get one.
				if (DropHeroCount < DropHeroCountTotal && dts_card_type (_temp) == "enemy") {
					DropHeroCount++;
					_DTSstr.Append ("fx add diaoluo; \n");
					_DTSstr.Append ("fx location " + dts_card_type (_temp) + " " + (string)_temp ["site"] + "; \n");
					_DTSstr.Append ("fx dtime 3;\n");
					_DTSstr.Append ("fx delay 0.4; \n");
					_DTSstr.Append ("fx run; \n");
					_DTSstr.Append ("top_banner drop_card; \n");
				}
			}
		}
	}
	private bool is_live_in_next_round (string cardKey)
	{
		// Compares the card key with each value in NextLiveSequence.
		for (int i = 0; i < NextLiveSequence.Count; i++) {
			if (cardKey == NextLiveSequence [i].Value) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// mp is added to magic and returns a get command. hp is applied only to living cards and stops
	/// at 0, so 50 health hit by -80 becomes 0, and a card already at 0 is not healed.
	/// </summary>
	private string number_change (JSONNode card, JSONNode value)
	{
		string str_r = string.Empty;
		//检查对手有没有魔法
		if (value ["mp"] != null) {
			str_r += "get " + dts_card_type (card) + " " + (string)card ["site"] + "; \n";
			
			card ["magic"].AsInt += value ["mp"].AsInt;
		}
		
		if (value ["hp"] != null && card ["health"].AsDouble > 0) {
			// The money-tree hurt line goes straight into the current script, not into a fragment,
			// so it appears where the script stands when this runs.
			if (IsMoneyTree && dts_card_type (card) == "enemy") {
				_DTSstr.Append ("//-摇钱树面板----------------\n");
				_DTSstr.Append ("money_tree hurt " + (value ["hp"].AsDouble * -1) + ";\n");
			}
			card ["health"].AsDouble += value ["hp"].AsDouble;
			if (card ["health"].AsDouble < 0) {
				card ["health"].AsDouble = 0;
			}
		}
		return str_r;
	}
	/// <summary>
	/// Blood is written as a ratio, for example 30 of 120 gives 0.25. Magic below 0 is reset to 0
	/// and shown as -1; above 9 it is clamped to 9 with no power line written.
	/// </summary>
	private string set_all_card_blood ()
	{
		string _ret = string.Empty;
		foreach (JSONNode _card in AllHero.Childs) {
			if (_card ["health"].AsDouble > 0) {
				_ret += "get " + dts_card_type (_card) + " " + (string)_card ["site"] + "; \n";
				
				_ret += "set blood " + (_card ["health"].AsDouble / _card ["hpMax"].AsDouble).ToString () + "; \n";
				if (_card ["magic"].AsInt < 0) {
					_card ["magic"].AsInt = 0;
					
					_ret += "set power -1; \n";
				} else if (_card ["magic"].AsInt > 9) {
					_card ["magic"].AsInt = 9;
				} else {
					_ret += "set power " + _card ["magic"].Value + "; \n";
				}
			}
		}
		return _ret;
	}
	
	/**
	 * 故事模式回合开始时候的特效
	 */
	private void story_at_start ()
	{
		// Story start text is written only in story mode.
		if (IsStory) {
			_DTSstr.Append ("//-回合开始的故事\n");
			_DTSstr.Append (StoryDecodeInc.StartStr + "\n\n");
		}
	}
	/**
	 * 故事模式回合结束之后的特效
	 */
	private void story_at_fight_round_end (int _times)
	{
		// End-of-round story text is looked up by the round number as a string.
		if (IsStory) {
			if (StoryDecodeInc.EndStoryMap.ContainsKey (_times.ToString ())) {
				_DTSstr.Append ("//-回合中的故事\n");
				_DTSstr.Append (StoryDecodeInc.EndStoryMap [_times.ToString ()] + "\n\n");
			}
		}
	}
	/**
	 * 故事模式战斗胜利时的特效
	 */
	private void story_at_win ()
	{
		// Story win text is written before the win or lose decision.
		if (IsStory) {
			_DTSstr.Append ("//-回合开始的故事\n");
			_DTSstr.Append (StoryDecodeInc.WinStr + "\n\n");
		}
	}
	
	/// <summary>
	/// Heroes listed by isLord return camp "2" instead of their nation.
	/// </summary>
	private string get_card_camp (JSONNode card)
	{
		string cardConId = clean (db_get ("sg_hero", "nation", "id = " + (string)card ["hero_id"]));
		if (isLord (card)) {
			return "2";
		}
		return cardConId;
	}
	/// <summary>
	/// Fixed list of hero ids checked by exact match.
	/// </summary>
	private bool isLord (JSONNode card)
	{
		string _id = card ["hero_id"].Value;
		string[] n_lordId = new string[]{ "20101", "20102", "20103", "20104", "20105", "20106", "20107", "20108", "20109",
			"20110", "20001", "20002", "20201", "20202", "20203", "20204", "20205", "20206", "20207","20208", "20209", "20210"
		};
		for (int i=0; i<n_lordId.Length; i++) {
			if (n_lordId [i] == _id) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The colour column must parse as an integer; the parent's root turns it into a prefix put
	/// before the hero name.
	/// </summary>
	private string get_card_name (JSONNode card)
	{
		string cardStars = clean (db_get ("sg_hero", "color", "id = " + (string)card ["hero_id"]));
		string cardStr = card ["heroname"].Value;
		string text_color = _parent._root.getTextColorByStars (int.Parse (cardStars));
		return text_color + cardStr;
	}
	/// <summary>
	/// Only type "attacker" maps to own; any other value, or none, maps to enemy.
	/// </summary>
	private string dts_card_type (JSONNode _card)
	{
		if (_card ["type"].Value == "attacker") {
			return "own";
		} else {
			return "enemy";
		}
	}

	/// <summary>
	/// Builds the SQL by concatenation and caches the first row's column value under the full query
	/// text.
	/// </summary>
	private string db_get (string _dbname, string _col, string _condition)
	{
        string output = "select " + _col + " from " + _dbname + " where " + _condition;
        if(DBCache.ContainsKey(output))
            return DBCache[output];

        SQLiteQuery selectQuery = new SQLiteQuery (ConnDBInc.DB, output);
		
		
		string out_put = selectQuery.GetAllData () [0] [_col].Value;
        DBCache[output] = out_put;

        selectQuery.Release();
        selectQuery = null;

        return out_put;
	}

	/// <summary>
	/// Splits the two comma-separated column names into key and value and keeps the first row for
	/// each key.
	/// </summary>
	private Dictionary<string, string> db_get (string _dbname, string _col)
	{
		string output = "select " + _col + " from " + _dbname;
		
		SQLiteQuery selectQuery = new SQLiteQuery (ConnDBInc.DB, output);
		string out_put = selectQuery.GetAllData () [0] [_col].Value;
		JSONArray _jd = selectQuery.GetAllData ();
		Dictionary<string, string> _r = new Dictionary<string, string> ();
		selectQuery.Release ();
		selectQuery = null;
		
		string _key = _col.Split (",".ToCharArray ()) [0];
		string _value =_col.Split (",".ToCharArray ()) [1];
		for (int i = 0; i < _jd.Count; i++) {
			if (!_r.ContainsKey ((string)_jd [i] [_key])) {
				_r.Add ((string)_jd [i] [_key], (string)_jd [i] [_value]);
			}
		}
		
		return _r;
	}

	/// <summary>
	/// Runs SELECT * with the given condition and returns all rows.
	/// </summary>
	private JSONArray db_get_all (string _dbname, string _condition)
	{
		JSONArray out_put = null;
		
		string output = "select * from " + _dbname + " where " + _condition;
		
		SQLiteQuery selectQuery = new SQLiteQuery (ConnDBInc.DB, output);
		
		out_put = selectQuery.GetAllData ();
		return out_put;
	}


	
	/// <summary>
	/// Removes .png, .jpg and .mp3 wherever they occur in the string.
	/// </summary>
	private string clean (string _s)
	{
		return _s.Replace (".png", string.Empty).Replace (".jpg", string.Empty).Replace (".mp3", string.Empty);
	}
	private void error (string _s)
	{
	}
	
	/// <summary>
	/// True only for a leaf JSONData whose text is "null"; nodes of any other type return false.
	/// </summary>
	private bool json_is_null (JSONNode jsonData)
	{
		if (jsonData.GetType ().Name == "JSONData" && jsonData.Value == "null") {
			return true;
		} else {
			return false;
		}
	}
	
	private void init_power_info ()
	{
		// Only the listed request codes show the power bars: the defender on top, the attacker at
		// the bottom. Ties go to bottom-first, and so does 1200 against 1500.
		if (is_pvp ((string)InputJson ["requestcode"])) {
			float defender = InputJson ["content"] ["strengthdata"] ["defender"].AsFloat;
			float attacker = InputJson ["content"] ["strengthdata"] ["attacker"].AsFloat;
			_DTSstr.Append ("power top ;\n");
			_DTSstr.Append ("power top-set " + defender + " ;\n");
			_DTSstr.Append ("power bottom ;\n");
			_DTSstr.Append ("power bottom-set " + attacker + " ;\n");
			if (defender > attacker) {
				_DTSstr.Append ("power top-first;\n");
			} else {
				_DTSstr.Append ("power bottom-first;\n");
			}
		}
	}
	
	private bool is_pvp (string _s)
	{
		// Compares the request code exactly against a fixed set.
		if (_s.Equals ("27-3") || _s.Equals ("39-5") || _s.Equals ("28-5") || _s.Equals ("34-7") || _s.Equals ("47-9")) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// An empty rotation from sg_fx_time becomes "0", which callers treat as no rotation.
	/// </summary>
	private string get_rotation_type (string skill_name)
	{
		string fxRotType = db_get ("sg_fx_time", "rotation", "fx_id = \"" + skill_name+"\"");
		if (fxRotType.Length == 0) {
			fxRotType = "0";
		}
		return fxRotType;
		
	}
}
