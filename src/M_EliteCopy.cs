/*
 * Drives one elite copy tile. setInfo fills the name, background, head icon, stars and an optional
 * random-drop icon from a JSON row, and treats the copy as open only when "openCond" is empty.
 * Clicking an open tile looks up its point in the local "sg_point" table and opens the elite point
 * panel. That panel gets this tile's icon, texture name, background, stars, index and the
 * duplicate model's remaining challenge count. Clicking a closed tile shows the condition text as
 * a tip. The drop icon button hands the stored drop data to the duplicate model.
 */
using UnityEngine;
using SimpleJSON;

public class M_EliteCopy : ModelBase {
	
	public V_EliteCopy Viewer;
	public C_EliteCopy Controler;
	private string point_id;
	public string elitecopy_id;
	private bool isopen;
	private string opencond;
	private string bgName;
	private Texture2D icon;
	public int star;
	
	/**
	 * 图片名
	 */
	private string textureName;
	private int m_index;
	public int remainNum;
	
	/// <summary>
	/// Latest drop data; setInfo writes this tile's index into it under "index" before showing it.
	/// </summary>
	private JSONNode dropRandData = new JSONNode();
	
	public void init()
	{
		Viewer.BgBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
		Viewer.HoardIconBtn.onClick.Add(new EventDelegate(this, "on_HoardIconBtn_click", new EventData(this, null)));
	}
	
	public void setInfo(JSONNode info, int mIndex)
	{
		m_index = mIndex;
		elitecopy_id = info["elitecopy_id"].Value;
		point_id = (string)info["point_id"];
		star = info["stars"].AsInt;
		bgName = info["image"].Value;
		Viewer.Name.text = (string)info["name"];
		Viewer.Bg.spriteName = bgName;
		Viewer.BgButton.normalSprite = bgName;
		textureName = info["icon"].Value;
		// Loaded from "DialogHead/" into the "Duplicate" texture group; the same texture is passed
		// on to the point panel on click.
		icon = SceneConfig.instance().LoadTexture("DialogHead/" + textureName, "Duplicate");
		Viewer.Icon.mainTexture = icon;
		Viewer.Icon.MakePixelPerfect();
		opencond = (string)info["openCond"];
		Viewer.OpenCondition.text = opencond;
		// Open copy: colours are restored and the pass marker shows only when "passtime" is above
		// 0.
		if (opencond == string.Empty) {
			isopen = true;
			Viewer.Gray.ResetColor();
			if (info["passtime"].AsFloat > 0) {
				Viewer.PassObj.SetActive(true);
			} else {
				Viewer.PassObj.SetActive(false);
			}
		} else {
			isopen = false;
			Viewer.Gray.ChangeGrey();
			Viewer.PassObj.SetActive(false);
		}
		
		// The drop node must not be the string "null", empty or null; setHoardShow repeats the
		// check on whatever it is given.
		if( info["dropranditem"] != "null" && info["dropranditem"] != string.Empty && info["dropranditem"] != null){
			dropRandData = info["dropranditem"];
			dropRandData["index"] = m_index.ToString();
			setHoardShow(dropRandData);
		}
		
		setEliteCopyStar(star);
	}
	
	public void setEliteCopyStar(int star) {
		this.star = star;
		// Whitens stars 0 to star - 1, so star must not exceed Viewer.Stars.Length.
		for (int i = 0; i < star; i++) {
			Viewer.Stars[i].color = Color.white;
		}
	}
	
	public void setHoardShow(JSONNode data)
	{		
		if (data.Value != "null" && data != string.Empty && data != null)
		{
			dropRandData = data;
			// "rewarddata" is split on '|': field 0 picks goods ("3") or hero ("4") and field 1 is
			// the sample id.
			string[] temparray = data["rewarddata"].Value.Split('|');
			int color = 0;
			string icon = null;
			int type = 0;
			
			if (temparray[0] == "3")
			{
				Goods goods = _root.BagDataInc.LoadSampleById(temparray[1]);
				color = goods.getColor();
				icon = goods.getSmallIcon();
				type = goods.getType();
				
				if (goods.getSuit_id() > 0)
				{
					Viewer.SuitEffectObj.SetActive(true);
				}
				
				// Goods of type 1 or 5 take their icon from the equipment atlas; other goods use
				// the item atlas.
				if (type == 1 || type == 5)
				{
					Viewer.HoardIcon.atlas = Viewer.EquipAtlas;
				}
				else
				{
					Viewer.HoardIcon.atlas = Viewer.ItemAtlas;
				}
				
			}
			else if (temparray[0] == "4")
			{
				Hero tempHero = _root.heroService.LoadSampleById(temparray[1]);
				color = tempHero.getColor();
				icon = tempHero.getHeadpic();
				type = tempHero.getType();
				
				Viewer.HoardIcon.atlas = Viewer.HeroAtlas;
			}
			
			Viewer.HoardIcon.spriteName = icon;
			Viewer.HoardIconBg1.spriteName = HeroUtil.getIconBgByStar(color);
			Viewer.HoardIconBg2.spriteName = HeroUtil.getIconBgByStar2(color);
			
			Viewer.HoardNum.text = "x" + data["counts"].Value;
			
			Viewer.HoardObj.SetActive(true);
		}
		else
		{
			Viewer.HoardObj.SetActive(false);
		}
	}
	
	public void hideHoardIcon()
	{
		Viewer.HoardObj.SetActive(false);
	}
	
	public void on_click(EventData e)
	{
		if (isopen)
		{
			long pointId;
			// The id is parsed to a long before it goes into the SQL text; if parsing fails,
			// pointId is 0.
			long.TryParse(point_id, out pointId);
			string sql = "SELECT * FROM sg_point WHERE id = " + pointId;
			SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
				if (query.Step()) {
					C_BattleProxy BattleProxy = new C_BattleProxy();
					_root.MVCManagerInc.add_control("C_BattleProxy", BattleProxy);
					C_ElitePoint ElitePoint = new C_ElitePoint();
					// Requires the C_Duplicate model to be registered, since the cast result is
					// used directly.
					remainNum = (_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).getRemainChallengeCount();
					_root.MVCManagerInc.add_control("C_ElitePoint", ElitePoint);
					ElitePoint.Modeler.setInfo((query.GetOneData()), icon, textureName, bgName, star, m_index, remainNum);
				}
				// The query is released whether or not a row was found, and "checkNextNode" is
				// sent either way.
				query.Release();
				EventCenter.instance().asyn_send(this, "checkNextNode", null);
		} else {
			SceneConfig.instance().show_systemTips(opencond);
		}
	}
	
	private void on_HoardIconBtn_click()
	{
		M_Duplicate parentModel = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
		if (parentModel != null) {
			parentModel.loadElitePushPanel(dropRandData, elitecopy_id);
		}
	}
}
