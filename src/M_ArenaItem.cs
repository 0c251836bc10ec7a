/*
 * Fills one arena grid row for another player: stats, rank, name colour and up to four hero icons.
 * List type 1 gives a fight button, which starts a battle through the battle proxy. Other list
 * types give a lineup button, which arms the arena model's one-shot listener and requests that
 * player's squad.
 */
using UnityEngine;
using SimpleJSON;

public class M_ArenaItem : ModelBase
{
	/// @ViewerType.C V_ArenaItem
	public V_ArenaItem Viewer;
	
	/// @ControlerType.C C_ArenaItem
	public C_ArenaItem Controler;
	
	private int user_id;
	private JSONNode userinfo;
	private string mainHero_id;
	private int color;
	
	public void init ()
	{
		Viewer.FightBtn.onClick.Add (new EventDelegate (this, "on_FightBtn_click", new EventData (this, null)));
		Viewer.LineUpBtn.onClick.Add (new EventDelegate (this, "on_LineUpBtn_click", new EventData (this, null)));
	}
	
	public void on_FightBtn_click (EventData e)
	{
		C_BattleProxy control = new C_BattleProxy ();
		_root.MVCManagerInc.add_control ("C_BattleProxy", control);
		JSONNode newNode = new JSONClass ();
		// The battle request carries round 1, the opponent's id and the stored profile fields.
		newNode ["code"] = "28-5";
		newNode ["round"].AsInt = 1;
		newNode ["user_id"].AsInt = user_id;
		newNode ["nickname"] = userinfo ["nickname"];
		newNode ["power"] = userinfo ["strength"];
		newNode ["gender"] = userinfo ["gender"].Value;
		newNode ["hero_id"] = mainHero_id;
		_root.MVCManagerInc.send ("C_BattleProxy", "get_data", newNode);
	}
	
	//查看主角布阵
	public void on_LineUpBtn_click (EventData e)
	{
		// The flag must be set before the 18-20 request is sent, or the arena model would ignore
		// the reply.
		M_Arena temModeler = (_root.MVCManagerInc.get_model ("C_Arena") as M_Arena);
		temModeler.viewOtherSquadListen = true;
		
		JSONNode info = new JSONClass ();
		info ["code"] = "18-20";
		info ["data"] = new JSONClass ();
		info ["data"] ["user_id"] = user_id.ToString ();
		
		_root.NetProxyInc.send_to_socket_php (info, true);
	}
	
	public void setInfo (JSONNode info, int rank, int mType)
	{
		user_id = info ["user_id"].AsInt;
		userinfo = info ["userinfo"];
		Viewer.FightValue.text = userinfo ["strength"].Value;
		Viewer.Ranking.text = (string)info ["tranking"];
		Viewer.Coin.text = (string)info ["coin"];
		Viewer.Level.text = (string)info ["userinfo"] ["level"];
		mainHero_id = info ["hero_id"].Value;
		Viewer.Prestige.text = _root.getLanguageByCode (10041) + "*" + (string)info ["prestige"];
		if (mType == 1) {
			//竞技
			Viewer.LineUpBtn.gameObject.SetActive (false);
			// In list type 1, the player's own row is tinted green and cannot be fought.
			if (rank == info ["tranking"].AsInt) {
				Viewer.Bg.color = new Color (162f / 255, 1, 162f / 255);
				Viewer.FightBtn.gameObject.SetActive (false);
			}
		} else {
			
			Viewer.FightBtn.gameObject.SetActive (false); 
			int tempRank = info ["tranking"].AsInt;
			setBgColor (tempRank);
		}
		// Must run before the name is set, because it stores the first hero's colour that the name
		// uses.
		setIconInfo ((object)info ["herolist"] as JSONArray, userinfo);
		Viewer.Name.text = HeroUtil.getTextColorBgStar (color) + (string)info ["userinfo"] ["nickname"];
	}
	
	/// <summary>
	/// Ranks 1, 2 and 3 each get their own tint; every other rank gets white.
	/// </summary>
	private void setBgColor (int rank)
	{
		switch (rank) {
		case 1:
			Viewer.Bg.color = new Color (1, 90f / 255, 90f / 255);
			break;
		case 2:
			Viewer.Bg.color = new Color (1, 139f / 255, 242f / 255);
			break;
		case 3:
			Viewer.Bg.color = new Color (99f / 255, 229f / 255, 1);
			break;
		default:
			Viewer.Bg.color = new Color (1, 1, 1);
			break;
		}
	}
	
	private void setIconInfo (JSONArray iconlist, JSONNode userdata)
	{
		int len = iconlist.Count;
		// At most four icons are filled. With six heroes only the first four show; with two, slots
		// 2 and 3 have their backgrounds hidden by the loop below.
		len = Mathf.Min (len, 4);
		Hero temHero;
		string id;
		int i;
		int temDressId = userdata ["dress_id"].AsInt;
		string roleHeroId = userdata ["hero_id"].Value;
		for (i=0; i<len; i++) {			
			id = (string)iconlist [i];
			temHero = _root.heroService.LoadSampleById (id);
			if (i == 0) {
				color = temHero.getColor ();
			}
			// With a dress id above zero, the player's own hero uses the dress head picture for
			// their gender instead of the hero's icon.
			if (temDressId > 0) {
				if (temHero.getId ().Equals (roleHeroId) || temHero.getId ().Equals (roleHeroId)) {
					Viewer.Icons [i].spriteName = HeroIconUtil.getHeadPicByOther (temDressId, userdata ["gender"].AsInt, _root);
				} else {
					Viewer.Icons [i].spriteName = temHero.getHeroIcon ();
				}
			} else {
				Viewer.Icons [i].spriteName = temHero.getHeroIcon ();
			}
			
			Viewer.IconBgs [i].spriteName = HeroUtil.getEquipIconBgSprite (temHero.getColor ());
		}
		for (; i<4; i++) {
			Viewer.IconBgs [i].gameObject.SetActive (false);
		}
	}
}
