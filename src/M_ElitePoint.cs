/*
 * Shows the elite point panel before a battle. setInfo fills the stars, the first-win rewards and
 * the per-difficulty reward values from the "sg_elitecopy" row. The fight button sends a "17-3"
 * battle request through the C_BattleProxy controller, or calls the duplicate model's add handler
 * when no challenges remain. Closing removes both the battle proxy and this controller.
 */
using UnityEngine;
using SimpleJSON;

public class M_ElitePoint : ModelBase {

	public V_ElitePoint Viewer;
	public C_ElitePoint Controler;
	private string elitecopy_id;
	
	/**
	 * 图片名
	 */
	private string textureName;
	
	private int m_index;
	
	public int remainNum;
	
	/**
	 * 是否是初次战斗
	 */
	private bool isFirstFight = true;
		
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		Viewer.FightBtn.onClick.Add(new EventDelegate(this, "on_FightBtn_click", new EventData(this, null)));
	}
	
	public void Destroy()
	{
	}

	public void setInfo(JSONNode info, Texture2D icon, string textureName, string bgname, int star, int index, int remainNum) {
		this.remainNum = remainNum;
		m_index = index;
		this.textureName = textureName;
		elitecopy_id = (string)info["id"];
		Viewer.CopyBg.spriteName = bgname;
		Viewer.Icon.mainTexture = icon;
		Viewer.Icon.MakePixelPerfect();
		Viewer.CopyName.text = (string)info["name"];
		for (int i = 0; i < star; i++) {
			Viewer.Stars[i].color = Color.white;
		}
		if (star > 0) {
			isFirstFight = false;
			Viewer.FirstKOObj.SetActive(true);
		} else {
			isFirstFight = true;
		}
		
		JSONNode tempData = _root.getData("sg_elitecopy", elitecopy_id);
		// The reward base is column 2 of the first "resource" row, parsed with int.Parse.
		string[][] resourceData = StringUtil.str2Array(tempData["resource"].Value);
		string[][] firstWinData = StringUtil.str2Array(tempData["firstwin"].Value);
		
		analyRewardData(firstWinData, Viewer.Renown_FirstWin, Viewer.Gold_FirstWin);
		setFightRewards(int.Parse(resourceData[0][2]), star);
	}
	
	private void setFightRewards(int value, int star)
	{
		for (int i = 0; i < Viewer.DiffRewardTxts.Length; i++) {
			// Difficulty i shows (0.8 + 0.2 × i) × value. A value of 100 gives 80, 100 and 120; a
			// value of 7 gives 5.6 for the first label.
			Viewer.DiffRewardTxts[i].text = ((0.8 + 0.2 * i) * value).ToString();
		}
		// 0 stars is treated as 1 so the focus index stays at 0 or above; 2 stars highlights
		// DiffFocus[1].
		star = star == 0 ? 1 : star;
		Viewer.DiffFocus[star - 1].SetActive(true);
	}
	
	private void analyRewardData(string[][] rewardData, UILabel renownLabel, UILabel otherLabel)
	{
		foreach (string[] tempArr in rewardData)
		{
			// Column 1 is the reward kind and column 2 the amount; kinds "0" and "1" both write
			// otherLabel, so the later row wins.
			switch (tempArr[1])
			{
				case "0": //铜钱
					otherLabel.text = tempArr[2];
					break;
				case "1": //绑钻
					otherLabel.text = tempArr[2];
					break;
				case "9": //声望
					renownLabel.text = tempArr[2];
					break;
			}
		}
	}
	
	public void on_FightBtn_click(EventData e) {
		if (remainNum <= 0)
		{
			(_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).on_AddBtn_click(null);
		}
		else
		{
			JSONNode json = new JSONClass();
			json["code"] = "17-3";
			json["round"].AsInt = 1;
			json["elitecopy_id"] = elitecopy_id;
			json["texturename"] = textureName;
			// These keys match the ones M_FirstKO.setInfo reads from its info node.
			json["firstrenown"] = Viewer.Renown_FirstWin.text;
			json["firstgold"] = Viewer.Gold_FirstWin.text;
			json["isfirstfight"].AsBool = isFirstFight;
			json["index"] = m_index.ToString();
			_root.MVCManagerInc.send("C_BattleProxy", "get_data", json);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}
	
	public void on_CloseBtn_click(EventData e) {
		_root.MVCManagerInc.del_control("C_BattleProxy");
		_root.MVCManagerInc.del_control("C_ElitePoint");
	}
}
