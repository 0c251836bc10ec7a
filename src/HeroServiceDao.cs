/*
 * Keeps the player's owned heroes in memory, keyed by their server-side unique id, and answers
 * queries and builds display data about them. Server JSON comes in through initHeroList for a full
 * load or refreshHeroList for insert, update and delete actions; each new hero is built from its
 * static sg_hero row in the local SQLite database and then overlaid with server fields by
 * setBackData. Heroes loaded at positions 0 to 5 also go into a separate lineup list, and the one
 * at position 0 becomes the role hero. The filters pick heroes by position and lock state, while
 * the info builders combine HeroUtil stat formulas with skill, talent, profit and suit rows read
 * from SQLite. init must run before any other method, because it creates the collections and
 * stores the root object that every database lookup goes through.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroServiceDao
	{
		/// <summary>
		/// Shared instance, created on the first call to instance(); the constructor sets nothing
		/// up, so init must still be called on it.
		/// </summary>
		public static HeroServiceDao ins;
		/// <summary>
		/// Source of the SQLite connection (ConnDBInc.DB), static table lookups through getData,
		/// the user's info, language strings and red-dot flags.
		/// </summary>
		private MainCore root;

		//服务器唯一id为key
		private Dictionary<string, Hero> heroList;

		/// <summary>
		/// Filled by initHeroList with heroes at positions 0 to 5 and kept in step by
		/// refreshHeroList; getAllLineUpHeros hands out this same list, not a copy.
		/// </summary>
		private List<Hero> lineUplist;
		private List<Hero> jibanList;
		/// <summary>
		/// The hero at position 0, set by initHeroList; a later entry at position 0 replaces it.
		/// </summary>
		private Hero roleHero;
		private SimpleJSON.JSONNode petlist;
		/// <summary>
		/// Sum of the per-hero flags gathered in refreshHeroEquipInfo; it is reset to 0 at the
		/// start of each refresh.
		/// </summary>
		public int isHasSeniorEquip = 0;

		public HeroServiceDao ()
		{
		}

		/// <summary>
		/// Replaces all three collections, so a second call drops every hero loaded before it.
		/// </summary>
		public void init (MainCore _root)
		{
			root = _root;
			heroList = new Dictionary<string, Hero> ();
			lineUplist = new List<Hero> ();
			jibanList = new List<Hero> ();
		}

		public static HeroServiceDao instance ()
		{
			if (HeroServiceDao.ins == null) {

				HeroServiceDao.ins = new HeroServiceDao ();

			}
			return HeroServiceDao.ins;
		}

		public SimpleJSON.JSONNode Petlist {
			get {
				return petlist;
			}
			set {
				petlist = value;
			}
		}

		public Hero RoleHeroInfo {
			get {
				return this.roleHero;
			}
			set {
				roleHero = value;
			}
		}

		/// <summary>
		/// Keeps only digits, commas and minus signs, so ids put into SQL text can carry nothing
		/// else; for example "12, 7a" becomes "12,7". A null input gives an empty string.
		/// </summary>
		private static string toSqlIds (string _ids)
		{
			if (_ids == null) {
				return string.Empty;
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();
			foreach (char ch in _ids) {
				if ((ch >= '0' && ch <= '9') || ch == ',' || ch == '-') {
					sb.Append (ch);
				}
			}
			return sb.ToString ();
		}

		/// <summary>
		/// Changes the level of every hero at position 0, not just roleHero, by scanning the whole
		/// dictionary.
		/// </summary>
		public void RoleLevelUp (int _newLevel)
		{
			foreach (Hero h in heroList.Values) {
				if (h.getPosition () == 0) {
					h.setLevel (_newLevel);
				}
			}
		}

		/// <summary>
		/// An entry already stored under _backId keeps its existing Hero object, and the freshly
		/// loaded sample is dropped. If the sample is not found and the key is absent, the final
		/// indexer throws KeyNotFoundException.
		/// </summary>
		private Hero loadById (String _id, String _backId)
		{
			Hero _item = LoadSampleById (_id);
			if (_item != null) {
				if (!heroList.ContainsKey (_backId))
					heroList.Add (_backId, _item);
			}
			return heroList [_backId];
		}

		/// <summary>
		/// Returns a new Hero filled from the first matching sg_hero row, or null when no row
		/// matches; the query is released on both paths.
		/// </summary>
		public Hero LoadSampleById (String _heroId)
		{
			String sqlQuery = "SELECT * FROM sg_hero WHERE id = " + toSqlIds (_heroId);
			SQLiteQuery qr = new SQLiteQuery (root.ConnDBInc.DB, sqlQuery);
			Hero _item = null;
			if (qr.Step ()) {
				_item = new Hero ();
				_item.setData (qr.GetOneData ());
			}
			qr.Release ();
			qr = null;
			return _item;
		}

		/// <summary>
		/// Same as passing false, which returns every owned copy with that sample id whatever its
		/// state.
		/// </summary>
		public List<Hero> getHerosByHeroId (String _heroId)
		{
			return getHerosByHeroId (_heroId, false);
		}

		/// <summary>
		/// Matches against the hero's whole profit-id string by exact string equality, not against
		/// single ids inside it.
		/// </summary>
		public List<Hero> getHerosByHeroProfitId (String heroProfitId)
		{
			List<Hero> list = new List<Hero> ();
			foreach (Hero h in heroList.Values) {
				if (heroProfitId == h.getProfitIds ()) {
					list.Add (h);
				}
			}
			return list;
		}

		/// <summary>
		/// With _unlineup set, only untouched spare copies qualify: off the lineup (position -1),
		/// forward level 0 and strength level 1.
		/// </summary>
		public List<Hero> getHerosByHeroId (String _heroId, Boolean _unlineup)
		{
			List<Hero> list = new List<Hero> ();
			foreach (Hero h in heroList.Values) {
				if (_heroId == h.getId ()) {
					if (_unlineup) {
						if (h.getPosition () == -1 && h.getForwardlevel () == 0 && h.getStrengthlevel () == 1) {
							list.Add (h);
						}
					} else {
						list.Add (h);
					}
				}
			}
			return list;
		}

		public double getAllLineUpPower ()
		{
			return 0;
		}

		/// <summary>
		/// Returns a fresh list, so callers can change it without touching heroList; the order
		/// follows dictionary enumeration.
		/// </summary>
		public List<Hero> getAllHeros ()
		{
			List<Hero> list = new List<Hero> ();
			foreach (Hero h in heroList.Values) {
				list.Add (h);
			}
			return list;
		}

		public void updateHeroList (SimpleJSON.JSONNode _data)
		{
			// The "herolist" member must be a JSON array, because refreshHeroList reads its Count
			// straight away.
			refreshHeroList (_data ["herolist"] as SimpleJSON.JSONArray);
		}

		/// <summary>
		/// Applies the entries in array order; each one carries an "id" (server id) and an
		/// "action", and actions other than insert, update and delete are skipped.
		/// </summary>
		public void refreshHeroList (SimpleJSON.JSONArray list)
		{
			int _cnt = list.Count;
			Hero _item;
			String _method = String.Empty;
			String uid = String.Empty;
			int shouldUpdateHeroRedStatus = 0;
			for (int i = 0; i < _cnt; i++) {
				uid = (string)list [i] ["id"];
				_method = (string)list [i] ["action"];
				switch (_method) {
				// Wraps the single entry in a new array so initHeroList does the loading, lineup
				// placement and role-hero setup, then raises the hero red-dot flag.
				case "insert":
                    SimpleJSON.JSONArray _newAry = new SimpleJSON.JSONArray();
                    _newAry.Add(list [i]);
                    initHeroList (_newAry);
                    root.RedModeulesInfo["hero"].AsInt = 1;
					break;
				case "update":
					// The update path needs uid to be in heroList already; an unknown id makes the
					// indexer throw.
					_item = heroList [uid];
					// Read before setBackData overwrites it, so the check below can detect a
					// forward-level rise.
					int preForwardlevel = _item.getForwardlevel ();
					_item.setBackData (list [i]);
					int newPosition = _item.getPosition ();
                    bool isExistLineupHero = false;
					//更新阵型列表
                    for (int j = 0; j < lineUplist.Count; j++)
                    {
                        // Matches by server id; when the new position is negative the hero is
                        // taken off lineUplist.
                        if (lineUplist[j].getBackId() == uid)
                        {
                            if (newPosition < 0)
                            {
                                lineUplist.Remove(lineUplist[j]);
                            }
                            isExistLineupHero = true;
                        }
                    }
                    // Only positions 1 to 5 add the hero here, so a hero moved to position 0 by an
                    // update is not added. Each hero left on those slots also counts toward the
                    // talent recalculation after the loop.
                    if (0 < newPosition && newPosition < 6)
                    {
                        if (!isExistLineupHero)
                        {
                            lineUplist.Add(_item);
                        }
                        shouldUpdateHeroRedStatus++;
                    }

                    // When forward level rose (for example from 2 to 3), the static sg_hero data
                    // for the entry's hero_id is applied again, fetched through root.getData
                    // rather than a direct SQLite query.
                    if (preForwardlevel < _item.getForwardlevel())
                    {
                        SimpleJSON.JSONNode _heroInfo = root.getData("sg_hero", (string)list[i]["hero_id"]);
                        _item.setData(_heroInfo);
                    }
					break;
				// Removes the hero only from heroList; lineUplist and roleHero are left unchanged.
				case "delete":
					heroList.Remove (uid);
					break;
				}
			}

			// HeroUtil.CalcTalentNationInfo runs at most once per batch, and only if some update
			// left a hero on slots 1 to 5.
			if (shouldUpdateHeroRedStatus > 0) {
				HeroUtil.CalcTalentNationInfo ();
			}
		}

        /// <summary>
        /// Picks heroes at positions above 5, beyond the lineup slots 0 to 5 used elsewhere in this
        /// class.
        /// </summary>
        public List<Hero> getJibanList()
        {
            List<Hero> list = new List<Hero>();
            int pos = -1;
            foreach (Hero h in heroList.Values)
            {
                pos = h.getPosition();
                if (5 < pos)
                {
                    list.Add(h);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the first sg_hero_forward row with that id as a JSON node, or null when there is
        /// none.
        /// </summary>
        public SimpleJSON.JSONNode getHeroForwardData(string forwardId)
        {
            string sqlQuery = "SELECT * FROM sg_hero_forward WHERE id = " + toSqlIds(forwardId);
            SQLiteQuery qr = new SQLiteQuery(root.ConnDBInc.DB, sqlQuery);
            SimpleJSON.JSONNode _item = null;
            if (qr.Step())
            {
                _item = qr.GetOneData();
            }
            qr.Release();
            return _item;
        }

        public List<Hero> getAllLineUpHeros ()
		{
			return lineUplist;
        }

        /// <summary>
        /// Keeps every hero at position 0 or above, the role hero included; this list is the team
        /// context for the stat and profit helpers.
        /// </summary>
        public List<Hero> getAllHerosPositionGreaterThanZero()
        {
            List<Hero> list = new List<Hero>();
            int pos = -1;
            foreach (Hero h in heroList.Values)
            {
                pos = h.getPosition();
                if (-1 < pos)
                {
                    list.Add(h);
                }
            }
            return list;
        }

		/// <summary>
		/// Unlocked spare heroes: lockon 0 and position exactly -1.
		/// </summary>
		public List<Hero> getAllUnlockedHeros ()
		{
			List<Hero> list = new List<Hero> ();
			int lockon = -1;
			int pos = -1;
			foreach (Hero h in heroList.Values) {
				lockon = h.getLockon ();
				pos = h.getPosition ();
				if (lockon == 0 && pos == -1) {					
					list.Add (h);
				}
			}
			return list;
		}

        /// <summary>
        /// Any hero at position exactly -1, whatever its lock state.
        /// </summary>
        public List<Hero> getAllUnLineHeros()
        {
            List<Hero> list = new List<Hero>();
            int pos = -1;
            foreach (Hero h in heroList.Values)
            {
                pos = h.getPosition();
                if (pos == -1)
                {
                    list.Add(h);
                }
            }
            return list;
        }

		/// <summary>
		/// Locked spare heroes: lockon 1 and position exactly -1.
		/// </summary>
		public List<Hero> getAllLockedHeros ()
		{
			List<Hero> list = new List<Hero> ();
			int lockon = -1;
			int pos = -1;
			foreach (Hero h in heroList.Values) {
				lockon = h.getLockon ();
				pos = h.getPosition ();
				if (lockon == 1 && pos == -1) {
					list.Add (h);
				}
			}
			return list;
		}

		/// <summary>
		/// For each entry, loads the static sample by "hero_id", stores it under the server "id"
		/// and then applies the server fields. A server id that already exists reuses the stored
		/// object.
		/// </summary>
		public void initHeroList (SimpleJSON.JSONArray list)
		{
			int _cnt = list.Count;
			Hero _item;
			for (int i = 0; i < _cnt; i++) {				
				_item = loadById ((string)list [i] ["hero_id"], (string)list [i] ["id"]);
				_item.setBackData (list [i]);
				if (-1 < _item.getPosition () && _item.getPosition () < 6) {
					lineUplist.Add (_item);
				}
				// The position-0 hero is renamed with the user's nickname from root.UserInfo and
				// becomes roleHero.
				if (_item.getPosition () == 0) {
					_item.setName ((string)((SimpleJSON.JSONNode)root.UserInfo) ["nickname"]);
					roleHero = _item;
				}
			}
		}

		/// <summary>
		/// Groups heroes by type: 11 to 19 first, then 41, then 31 to 39, and drops every other
		/// type. Each group is sorted by stars and then strength level, and order 1 reverses the
		/// whole result. For example, types [35, 12, 41, 25] give [12, 41, 35] with 25 dropped, and
		/// [35, 41, 12] when order is 1.
		/// </summary>
		public List<Hero> getHeroByGoInfoBattle (List<Hero> heroTmpList, int order)
		{
			List<Hero> impList = new List<Hero> ();
			List<Hero> generalList = new List<Hero> ();
			List<Hero> controlList = new List<Hero> ();
			int type;
			foreach (Hero h in heroTmpList) {
				type = h.getType ();
				if (11 <= type && type <= 19) {
					impList.Add (h);
				} else if (31 <= type && type <= 39) {
					controlList.Add (h);
				} else if (type == 41) {
					generalList.Add (h);
				}
			}

			sortHeroByStarAndLevel (impList);
			sortHeroByStarAndLevel (generalList);
			sortHeroByStarAndLevel (controlList);
			impList.AddRange (generalList);
			impList.AddRange (controlList);

			if (order == 1) {
				impList.Reverse ();
			}
			return impList;
		}

		/// <summary>
		/// Sorts in place in two exchange passes. The first pass orders by stars, highest first;
		/// the second swaps pairs with equal stars so higher strength level comes first. Example
		/// with (stars, strength) [(2,9), (5,1), (5,3)]: the first pass gives [(5,1), (5,3), (2,9)]
		/// and the second gives [(5,3), (5,1), (2,9)].
		/// </summary>
		public void sortHeroByStarAndLevel (List<Hero> list)
		{
			Hero tmp;
			for (int i = 0; i < list.Count; i++) {
				for (int j = i + 1; j < list.Count; j++) {
					if (list [i].getStars () < list [j].getStars ()) {
						tmp = list [i];
						list [i] = list [j];
						list [j] = tmp;
					}
				}
			}
			for (int i = 0; i < list.Count; i++) {
				for (int j = i + 1; j < list.Count; j++) {
					if (list [i].getStars () == list [j].getStars () && list [i].getStrengthlevel () < list [j].getStrengthlevel ()) {
						tmp = list [i];
						list [i] = list [j];
						list [j] = tmp;
					}
				}
			}
		}

		/// <summary>
		/// Lists feed candidates for strengthening the hero with server id strengthId. Candidates
		/// come from the type grouping with order 1, so only the grouped types appear and the 31 to
		/// 39 group comes first. Each must be unlocked, at position -1 and not the target itself;
		/// auto also requires type 20 or above, which removes the 11 to 19 group. Returns null, not
		/// an empty list, when nothing qualifies.
		/// </summary>
		public List<Hero> getStrengthAddedHeros (string strengthId, bool auto)
		{
			List<Hero> list = new List<Hero> ();
			List<Hero> herosAdded = new List<Hero> ();
			int pos = -1;

			list = this.getHeroByGoInfoBattle (getAllHeros(), 1);
			foreach (Hero h in list) {
				pos = h.getPosition ();
				if (auto) {
					if (h.getLockon () == 0) {
						if (h.getType () >= 20 && pos == -1 && h.getBackId () != strengthId) {
							herosAdded.Add (h);
						}
					}
				} else if (h.getLockon () == 0 && pos == -1 && h.getBackId () != strengthId) {
					herosAdded.Add (h);
				}
			}

			if (herosAdded.Count == 0)
				return null;
			return herosAdded;
		}

		/// <summary>
		/// Returns null for an unknown server id instead of throwing.
		/// </summary>
		public Hero loadDataByBackId (string _backId)
		{			
			if (heroList.ContainsKey (_backId)) {
				return heroList [_backId];
			} else {
				return null;
			}
		}

		/// <summary>
		/// Returns the first hero with that sample id at position 0 or above, in dictionary
		/// enumeration order, or null when there is none.
		/// </summary>
		public Hero getLineupHeroBySampleId (string idStr)
		{
			foreach (Hero h in heroList.Values) {
				if ((idStr == h.getId ()) && -1 < h.getPosition ()) {
					return h;
				}
			}
			return null;
		}

		public SimpleJSON.JSONNode getHeroInfoByBackId (Hero hero)
		{
			return getHeroInfoByBackId (hero, getAllHerosPositionGreaterThanZero ());
		}

		/// <summary>
		/// Builds the hero detail node, using heros as the team for stat and profit checks; a null
		/// hero gives null.
		/// </summary>
		public SimpleJSON.JSONNode getHeroInfoByBackId (Hero hero, List<Hero> heros)
		{
			if (hero != null) {
				SimpleJSON.JSONNode data = new SimpleJSON.JSONClass ();

				data ["heroname"] = new SimpleJSON.JSONData (hero.getName ());
				data ["heroid"] = new SimpleJSON.JSONData (hero.getBackId ());
				data ["heroquality"] = new SimpleJSON.JSONData (hero.getQuality () + "");
				data ["herolv"] = new SimpleJSON.JSONData (hero.getForwardlevel () + "");
				data ["herostrengthlv"] = new SimpleJSON.JSONData (hero.getStrengthlevel () + "");

				data ["herointro"] = new SimpleJSON.JSONData (hero.getIntro () + "");
				data ["position"] = new SimpleJSON.JSONData (hero.getPosition () + "");
				data ["stars"] = new SimpleJSON.JSONData (hero.getStars () + "");
				data ["forwardLv"] = new SimpleJSON.JSONData (hero.getForwardlevel () + "");

				float command = hero.getCommand ();
				float force = hero.getForce ();
				float wisdom = hero.getWisdom ();

				// The base stat plus its destiny bonus (type 6) is divided by 100 before the dress
				// bonus (type 4) is added. For example, a base of 5000 and a destiny bonus of 500
				// give 55 plus the dress bonus. Force and wisdom use destiny types 7 and 8 and
				// dress types 5 and 6.
				data ["command"] = new SimpleJSON.JSONData ((command + HeroUtil.getDestinyAdds (hero.getDestinydata (), 6)) / 100f + HeroUtil.getDressAdds (hero.getDressdata (), 4) + "");
				data ["force"] = new SimpleJSON.JSONData ((force + HeroUtil.getDestinyAdds (hero.getDestinydata (), 7)) / 100f + HeroUtil.getDressAdds (hero.getDressdata (), 5) + "");
				data ["wisdom"] = new SimpleJSON.JSONData ((wisdom + HeroUtil.getDestinyAdds (hero.getDestinydata (), 8)) / 100f + HeroUtil.getDressAdds (hero.getDressdata (), 6) + "");

				data ["heath"] = new SimpleJSON.JSONData (HeroUtil.caculate_hp (hero, heros).ToString ());
				data ["attack"] = new SimpleJSON.JSONData (HeroUtil.caculate_atk (hero, heros).ToString ());
				data ["physicaldefense"] = new SimpleJSON.JSONData (HeroUtil.caculate_def (hero, heros).ToString ());
				data ["magicaldefense"] = new SimpleJSON.JSONData (HeroUtil.caculateMagicDef (hero, heros).ToString ());
				// When no skill row matches, the name and intro keys are simply left unset.
				string sqlQuery = "SELECT * FROM sg_skill WHERE id = " + toSqlIds (hero.getNormalskill () + "");
				SQLiteQuery qr = new SQLiteQuery (root.ConnDBInc.DB, sqlQuery);
				if (qr.Step ()) {
					data ["normalskillname"] = new SimpleJSON.JSONData (qr.GetString ("name"));
					data ["normalskillintro"] = new SimpleJSON.JSONData (qr.GetString ("intro"));
				}
				qr.Release ();

				sqlQuery = "SELECT * FROM sg_skill WHERE id = " + toSqlIds (hero.getAngryskill () + "");
				qr = new SQLiteQuery (root.ConnDBInc.DB, sqlQuery);
				if (qr.Step ()) {
					data ["angryskillname"] = new SimpleJSON.JSONData (qr.GetString ("name"));
					data ["angryskillintro"] = new SimpleJSON.JSONData (qr.GetString ("intro"));
				}

				// The rampage skill is only looked up when present; the angry-skill query is
				// released first, and whichever query is current is released after this block.
				if (null != hero.getRampageskill ()) {
					qr.Release ();
					sqlQuery = "SELECT * FROM sg_skill WHERE id = " + toSqlIds (hero.getRampageskill () + "");
					qr = new SQLiteQuery (root.ConnDBInc.DB, sqlQuery);
					if (qr.Step ()) {
						data ["rampageskillname"] = new SimpleJSON.JSONData (qr.GetString ("name"));
						data ["rampageskillintro"] = new SimpleJSON.JSONData (qr.GetString ("intro"));
					}
				}

				qr.Release ();

				//天赋信息
				string talentStr = "";
				string[] tmp = null;
				// The talent step string holds comma-separated entries, each split on '|' into
				// condition type, condition value and talent id (index 2). For example, "2|3|101"
				// means talent 101 needs forward level 3.
				string talentRet = hero.getTalentstep ();
				if (string.Empty != talentRet) {
					tmp = talentRet.Split (new char[]{ ',' });
					string condtionRet = string.Empty;
					for (int i = 0; i < tmp.Length; ++i) {
						string[] tmpCons = tmp [i].Split (new char[]{ '|' });
						sqlQuery = "SELECT * FROM sg_talent WHERE id = " + toSqlIds (tmpCons [2]);
						qr = new SQLiteQuery (root.ConnDBInc.DB, sqlQuery);
						if (qr.Step ()) {
							// An empty condition result means the requirement is met, so the
							// talent shows in active colours; otherwise it is greyed out and
							// followed by the requirement text.
							condtionRet = getTalentCondtion (tmpCons, hero);
							if (string.Empty == condtionRet) {
								talentStr += "[5ad6ff]" + qr.GetString ("name");
								talentStr += "  [18923e]" + qr.GetString ("intro") + "\n";
							} else {
								talentStr += "[C0C0C0]" + qr.GetString ("name");
								talentStr += condtionRet;
								talentStr += "[C0C0C0]" + qr.GetString ("intro") + "\n";
							}
						}
						qr.Release ();						
					}
				}

				// Falls back to language text 10035 when no talent line was produced.
				if (string.Empty == talentStr) {
					talentStr += root.getLanguageByCode (10035);
				}
				data ["talent"] = new SimpleJSON.JSONData (talentStr);

				//羁绊 
				System.Text.StringBuilder jibanStr = new System.Text.StringBuilder (string.Empty);
				string profitIds = hero.getProfitIds ();

				// Reads the hero's profit rows that are enabled in the version-control switch
				// list, highest id first.
				sqlQuery = "SELECT * FROM sg_profit WHERE id IN(" + toSqlIds (profitIds) + ") AND switch IN (" + StringUtil.getVersionControlIds () + ") ORDER BY id desc";
				qr = new SQLiteQuery (root.ConnDBInc.DB, sqlQuery);
				while (qr.Step ()) {
					string condtionStr = qr.GetString ("condition");
					tmp = condtionStr.Split (new char[]{ ',' });
					int matchCnt = 0;
					for (int i = 0; i < tmp.Length; ++i) {
						string[] tmpCons = tmp [i].Split (new char[]{ '|' });
						matchCnt += isJiBan (tmpCons, heros, hero);
					}

					// A profit counts as active only when every comma-separated condition matched,
					// since isJiBan adds 0 or 1 per condition; "1|2,2|8" needs two matches.
					if (matchCnt == tmp.Length) {
						jibanStr.Append ("[5ad6ff]");
						jibanStr.Append (qr.GetString ("name"));
                        jibanStr.Append(" [18923e]");
						jibanStr.Append (qr.GetString ("intro"));
						jibanStr.Append ("\n");
					} else {
						jibanStr.Append ("[C0C0C0]");
						jibanStr.Append (qr.GetString ("name"));
						jibanStr.Append (" ");
						jibanStr.Append (qr.GetString ("intro"));
						jibanStr.Append ("\n");
					}
				}
				qr.Release ();
				data ["jiban"] = new SimpleJSON.JSONData (jibanStr.ToString ());
				return data;
			} else {
				return null;
			}
		}

		/// <summary>
		/// 暂时写死， 最多四件 
		/// </summary>
		public SimpleJSON.JSONNode getSuitEquipProperty (Goods equip)
		{
			if (equip != null) {
				SimpleJSON.JSONNode _cell = new SimpleJSON.JSONClass ();
				// The suit row is found by the equipment's suit id; when it is missing the method
				// returns null.
				SimpleJSON.JSONNode node = root.getData ("sg_suit", equip.getSuit_id ().ToString ());

				if (null == node) {
					return null;
				}
				_cell ["title"] = node ["name"];
				// Only the first four comma-separated item ids are checked, which is why had holds
				// four slots.
				string itemIds = (string)node ["item_ids"];
				string[] sltList = itemIds.Split (new char[]{ ',' });

				string bb1 = (string)node ["abilitydata2"];
				string bb2 = (string)node ["abilitydata3"];
				string bb3 = (string)node ["abilitydata4"];

				int hadNum = 0;
				int[] had = new int[4];
              
				// For worn equipment, each suit slot whose item id matches the first element of
				// any of the hero's equipment entries is marked. A lineup hero with that sample id
				// must exist, since h is used without a null check.
				if (0 < equip.getHeroId ()) {


					Hero h = getLineupHeroBySampleId (equip.getHeroId ().ToString ());
					SimpleJSON.JSONNode equipList = h.getEquipdata ();
					int k = equipList.Count;


					for (int j = 0; j < k; j++) {
						for (int i = 0; i < 4 && i < sltList.Length; i++) {
							if (int.Parse (sltList [i]) == equipList [j] [0].AsInt) {
								hadNum++;
								had [i] = 1;
								break;
							}
						}
					}					
				} else {
					// Unworn equipment can only match its own item id, so hadNum is at most 1
					// here.
					for (int i = 0; i < 4 && i < sltList.Length; i++) {
						if (sltList [i] == equip.getItemId ().ToString ()) {

							hadNum++;
							had [i] = 1;
							break;
						}
					}
				}				

				// Sets bit i+1 for each suit slot i that is not owned and leaves bit 0 clear. For
				// example, had = [1,0,1,0] gives 4 + 16 = 20; when there are fewer than four item
				// ids, the trailing slots count as missing.
				int actived = 0;
				for (int i = 0; i < 4; i++) {
					if (had [i] == 1) {
						actived |= 0;
					} else {
						actived |= 1 << (i + 1);
					}
				}
				_cell ["suitids"] = new SimpleJSON.JSONData (itemIds);
				_cell ["actived"] = new SimpleJSON.JSONData (actived + "");
				_cell ["hasEquipNum"] = new SimpleJSON.JSONData (hadNum + "");
				string[][] bbStr;
				// abilitydata2, abilitydata3 and abilitydata4 become bouns1, bouns2 and bouns3 in
				// that order.
				bbStr = StringUtil.str2Array (bb1);
				_cell ["bouns1"] = new SimpleJSON.JSONData (formatSuitEquipAttr (bbStr));
				bbStr = StringUtil.str2Array (bb2);
				_cell ["bouns2"] = new SimpleJSON.JSONData (formatSuitEquipAttr (bbStr));
				bbStr = StringUtil.str2Array (bb3);
				_cell ["bouns3"] = new SimpleJSON.JSONData (formatSuitEquipAttr (bbStr));

				return _cell;
			}

			return null;
		}

		/// <summary>
		/// Each entry is [type, value]. Types 14, 15, 19, 21, 26, 28 and 76 are percentages: the
		/// value is integer-divided by 100 and given a "%", so "1550" becomes "15%". That rewrite
		/// changes the passed arrays in place. Even-index entries get trailing spaces and odd ones
		/// do not.
		/// </summary>
		private string formatSuitEquipAttr (string[][] arrs)
		{
			string cell = string.Empty;
            for (int i = 0, l = arrs.Length; i < l; i++)
            {
                if (arrs[i][0] == (14).ToString() || arrs[i][0] == (15).ToString() || arrs[i][0] == (19).ToString()
                 || arrs[i][0] == (21).ToString() || arrs[i][0] == (26).ToString() || arrs[i][0] == (28).ToString()
                 || arrs[i][0] == (76).ToString())
                {

                    arrs[i][1] = (int.Parse(arrs[i][1]) / 100) + "%";
                }

                if (i % 2 == 0)
                {
                    cell += HeroUtil.getBounsNameByType(int.Parse(arrs[i][0])) + "：+" + arrs[i][1] + "          ";
                }
                else
                {
                    cell += HeroUtil.getBounsNameByType(int.Parse(arrs[i][0])) + "：+" + arrs[i][1];
                }

                // For i other than 0, i / 2 is 0 only when i is 1, so a line break follows only
                // the second entry. Three entries give "A：+x (spaces) B：+y", a line break, then
                // "C：+z (spaces)".
                if (i != 0 && i / 2 == 0)
                {
                    cell += "\n";
                }
            }
            return cell;
        }

		public Dictionary<string, SimpleJSON.JSONNode> getHeroJibanText (Hero h)
		{
			return getHeroJibanText (h, getAllHerosPositionGreaterThanZero ());
		}

		/// <summary>
		/// Maps each profit name to a node with a coloured intro and "active" set to "True" or
		/// "False" (bool.ToString). Two rows with the same name make Dictionary.Add throw.
		/// </summary>
		public Dictionary<string, SimpleJSON.JSONNode> getHeroJibanText (Hero h, List<Hero> herosPositionGreaterThanZero)
		{
			Dictionary<string, SimpleJSON.JSONNode> jibans = new Dictionary<string, SimpleJSON.JSONNode> ();

			string[] tmp = null;
			string profitIds = h.getProfitIds ();

			string sqlQuery = "SELECT * FROM sg_profit WHERE id IN(" + toSqlIds (profitIds) + ") AND switch IN (" + StringUtil.getVersionControlIds () + ") ORDER BY id desc";
			SQLiteQuery qr = new SQLiteQuery (root.ConnDBInc.DB, sqlQuery);
			while (qr.Step ()) {
				string condtionStr = qr.GetString ("condition");
				tmp = condtionStr.Split (new char[]{ ',' });
				int matchCnt = 0;
				for (int i = 0; i < tmp.Length; ++i) {
					string[] tmpCons = tmp [i].Split (new char[]{ '|' });
					matchCnt += isJiBan (tmpCons, herosPositionGreaterThanZero, h);
				}

				SimpleJSON.JSONNode	jb=new SimpleJSON.JSONClass();
				if (matchCnt == tmp.Length) {
					jb ["intro"] = new SimpleJSON.JSONData (string.Format("{0}{1}", "[00FBFF]", qr.GetString ("intro")));
					jb ["active"] = new SimpleJSON.JSONData (true.ToString());

				} else {
					jb ["intro"] = new SimpleJSON.JSONData (string.Format("{0}{1}", "[9C9C9C]", qr.GetString ("intro")));
					jb ["active"] = new SimpleJSON.JSONData (false.ToString());
					
				}

				jibans.Add(qr.GetString("name"),jb);
			}
			qr.Release ();
			return jibans;
		}

		/// <summary>
		/// Condition type 2 checks forward level and type 1 checks strength level against the
		/// value. An empty string means the condition is met, and any other type also counts as
		/// met. Unmet conditions produce text 10039 or 10040 with $X$ replaced by the required
		/// value.
		/// </summary>
		private string getTalentCondtion (string[] condtions, Hero hero)
		{
			int condtionType = int.Parse (condtions [0]);
			int condtionValue = int.Parse (condtions [1]);
			if (condtionType == 2) {
				if (hero.getForwardlevel () >= condtionValue) {
					return string.Empty;
				} else {
					return "  [ffae00](" + root.getLanguageByCode (10039).Replace("$X$", condtionValue + "") + ")";
				}

			} else if (condtionType == 1) {
				if (hero.getStrengthlevel () >= condtionValue) {
					return string.Empty;
				} else {
					return "  [ffae00](" + root.getLanguageByCode (10040).Replace("$X$", condtionValue + "") + ")";
				}
			}
			return string.Empty;
		}

		
        /// <summary>
        /// _id is a server id and must belong to an owned hero, because h is used without a null
        /// check; stats are computed against heroes at position 0 or above.
        /// </summary>
        public SimpleJSON.JSONNode getHeroInfoById (string _id)
        {
            List<Hero> lineups = getAllHerosPositionGreaterThanZero();

            SimpleJSON.JSONNode _data = new SimpleJSON.JSONClass();

            Hero h = loadDataByBackId(_id);
            
            _data["HP"] = new SimpleJSON.JSONData(HeroUtil.caculate_hp(h, lineups).ToString());


            _data["ATK"] = new SimpleJSON.JSONData(HeroUtil.caculate_atk(h, lineups).ToString());
            _data["PHYADEF"] = new SimpleJSON.JSONData(HeroUtil.caculate_def(h, lineups).ToString());

            _data["MAGICDEF"] = new SimpleJSON.JSONData(HeroUtil.caculateMagicDef(h, lineups).ToString());

            _data["quality"] = new SimpleJSON.JSONData(h.getQuality().ToString());
            _data["forwardlevel"] = new SimpleJSON.JSONData(h.getForwardlevel().ToString());
            _data["strengthlevel"] = new SimpleJSON.JSONData(h.getStrengthlevel().ToString());
            _data["name"] = new SimpleJSON.JSONData(h.getName().ToString());
            _data["stars"] = new SimpleJSON.JSONData(h.getStars().ToString());
            string profitIds = h.getProfitIds();
            _data["jiban"] = new SimpleJSON.JSONData(getProfitsInfo(profitIds, lineups, h));
            _data["equipdata"] = h.getEquipdata();
            _data["dressdata"] = h.getDressdata();
            _data["treasuredata"] = h.getTreasuredata();
            _data["fightsouldata"] = h.getFightsouldata();
            return _data;


        }

        //羁绊属性
        public string getProfitsInfo(string _ids, List<Hero> _heros, Hero _curhero)
        {
            // Active profit names get the cyan colour code and a closing "[-]"; inactive names are
            // added without colour, each followed by a space.
            string jibanStr = string.Empty;

            string sqlQuery = "SELECT * FROM sg_profit WHERE id IN(" + toSqlIds(_ids) + ") AND switch IN (" + StringUtil.getVersionControlIds() + ") ORDER BY id desc";
            SQLiteQuery qr = new SQLiteQuery(root.ConnDBInc.DB, sqlQuery);
            while (qr.Step())
            {
                string condtionStr = qr.GetString("condition");
                string[] tmp = condtionStr.Split(new char[] { ',' });
                int matchCnt = 0;
                for (int i = 0; i < tmp.Length; ++i)
                {
                    string[] tmpCons = tmp[i].Split(new char[] { '|' });

                    matchCnt += isJiBan(tmpCons, _heros, _curhero);
                }
                if (matchCnt == tmp.Length)
                {
                    jibanStr += "[00FBFF]" + qr.GetString("name") + "[-] ";
                }
                else
                {
                    jibanStr += qr.GetString("name") + " ";
                }
            }
            qr.Release();
            return jibanStr;
        }

    

        /// <summary>
        /// Rebuilds _curhero.jiBanInfo with the ids of active profits, reusing the existing list
        /// when there is one. Conditions are parsed with StringUtil.str2Array instead of manual
        /// splitting.
        /// </summary>
        public void initJiBanInfo(Hero _curhero)
        {
            string _ids = _curhero.getProfitIds();

            List<Hero> herosAll = getAllHerosPositionGreaterThanZero();

            string sqlQuery = "SELECT * FROM sg_profit WHERE id IN(" + toSqlIds(_ids) + ") AND switch IN (" + StringUtil.getVersionControlIds() + ") ORDER BY id desc";
            SQLiteQuery qr = new SQLiteQuery(root.ConnDBInc.DB, sqlQuery);

            if (_curhero.jiBanInfo == null)
            {
                _curhero.jiBanInfo = new List<int>();
            }
            else
            {
                _curhero.jiBanInfo.Clear();
            }

            while (qr.Step())
            {
                string condtionStr = qr.GetString("condition");
                string[][] strArry = StringUtil.str2Array(condtionStr);
                int size = strArry.Length;
                int matchCnt = 0;
                for (int i = 0; i < size; ++i)
                {
                    matchCnt += isJiBan(strArry[i], herosAll, _curhero);
                }
                if (matchCnt == size)
                {
                    _curhero.jiBanInfo.Add(qr.GetInteger("id"));
                }
            }
            qr.Release();
        }

		/// <summary>
		/// 返回满足条件个数   
		/// </summary>
		public int isJiBan (string[] cons2, List<Hero> _heros, Hero _curhero)
		{
			// Type "1" matches when the value is "0" or when any hero in _heros has that
			// heroprofit. Type "2" matches when the hero's treasure or equipment data holds an
			// item whose first element equals the value. Any other type returns 0, and the result
			// is never more than 1.
			switch (cons2 [0]) {
			case "1":
				//1 - 职业  
				//profitname:	1|2	卓越全军
				if (cons2 [1].Equals ("0")) {
					return 1;
				} else {
					for (int i = 0; i < _heros.Count; ++i) {
						if (_heros [i].getHeroprofit ().ToString () == cons2 [1]) {
							return 1;
						}
					}
				}
				break;
			case "2":
				//"2|8"	装备武器      id为装备id   equipdata取装备列表
				if (_curhero.getTreasuredata () != null) {//宝物
					SimpleJSON.JSONArray treasures = _curhero.getTreasuredata ().AsArray;
					int cntT = treasures.Count;
					for (int i = 0; i < cntT; i++) {
						if (cons2 [1].Equals ((string)treasures [i] [0])) {
							return 1;
						}

					}
				}
				if (_curhero.getEquipdata () != null) {//装备
					SimpleJSON.JSONArray equips = _curhero.getEquipdata ().AsArray;
					int cntE = equips.Count;
					for (int i = 0; i < cntE; i++) {
						if (cons2 [1].Equals ((string)equips [i] [0])) {
							return 1;
						}

					}
				}

				break;
			}
			return 0;
		}


		/// <summary>
		/// 强制获取最新的装备数据。
		/// </summary>
		public void refreshHeroEquipInfo ()
		{
			// Reset before summing so repeated refreshes do not pile up; each lineup hero first
			// recomputes its own equipment info.
			isHasSeniorEquip = 0;
			foreach (Hero _item in getAllLineUpHeros()) {
				_item.setEquipInfo();
				isHasSeniorEquip += _item.isHasSeniorEquip;
			}
				
			// The menu red dot is only updated when the game menu model can be found.
			M_GameMenu _model = SceneConfig.instance()._root.MVCManagerInc.get_model ("C_GameMenu") as M_GameMenu;
			if (_model != null) {
				_model.setSquadRed (isHasSeniorEquip);
			}
		}
	}
