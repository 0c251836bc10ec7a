/*
 * Shows a popup announcing a found rebel boss. setInfo resolves the picture and name through the
 * sg_point and sg_hero tables and fills the description with the player's nickname, the colored
 * boss name and the level. Later closes the popup; Now closes it and opens the main rebel-boss
 * screen.
 */
using UnityEngine;

using SimpleJSON;


public class M_RebelBoss_Found : ModelBase {
	
	public C_RebelBoss_Found Controler=null;
	public V_RebelBoss_Found Viewer=null;
	
	public void init() {
		Viewer.AtkLaterBtn.onClick.Add (new EventDelegate (this, "on_AtkLaterBtn_click", new EventData (this)));
		Viewer.AtkNowBtn.onClick.Add (new EventDelegate (this, "on_AtkNowBtn_click", new EventData (this)));
	}
	
	public void Destroy() {
		// Frees the textures that setInfo loaded under the BossFound key.
		SceneConfig.instance().ReleaseTexture("BossFound");
	}

	public void setInfo (JSONNode jsonData) {
		JSONNode point = _root.getData ("sg_point", jsonData["point_id"].Value);
		JSONNode hero = _root.getData ("sg_hero", point["headicon"].Value);

		Viewer.BossIcon.mainTexture = SceneConfig.instance ().LoadTexture ("DialogHead/" + hero["quanjiangpic"].Value.ToString(), "BossFound");
		Viewer.BossIcon.MakePixelPerfect ();
		Viewer.BossIcon.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);

		int lv = jsonData["difficulty"].AsInt;
		// "[-]" closes the NGUI color tag opened by getTextColorByStars, so the color does not run
		// into the rest of the text.
		string heroName = _root.getTextColorByStars (lv + 3) + StringUtil.getRebelBossDiffLv(lv) + hero["name"].Value + "[-]";

		Viewer.Desc.text = string.Format (_root.getLanguageByCode (11055), _root.UserInfo["nickname"].Value, heroName, jsonData["level"].Value);
	}
	
/////////////////////////////按钮事件//////////////////////////////

	// >>> 过会再战
	private void on_AtkLaterBtn_click () {
		_root.MVCManagerInc.del_control ("C_RebelBoss_Found");
	}
	
	// >>> 立即消灭
	private void on_AtkNowBtn_click () {
		_root.MVCManagerInc.del_control ("C_RebelBoss_Found");

		// The popup is removed first, then the main rebel-boss screen is added from its config
		// entry.
		_root.MVCManagerInc.add_control_json (_root.MVCConfig["RebelBoss"]);
	}
}
