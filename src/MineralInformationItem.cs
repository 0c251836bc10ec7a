/*
 * *新建类，用来管理矿点信息
 * */
using UnityEngine;
using SimpleJSON;

/*
 * id			矿地ID
 * quality		矿地品质
 * remainnums  剩余抢夺次数
 * time			剩余时间
 * profit		预计年产量
 * input		预计收益
*/
public class MineralInformationItem : MonoBehaviour {
	public UISprite HeadIcon;
	public UILabel Name;
	public UILabel RemainCount;
	public UILabel Production;
	public UILabel ProfitTime;//收益时间
	public UILabel ProfitValue;//收益数额
	public MVCEventTrigger TakeOffBtn;
	/// <summary>
	/// Assigned from SceneConfig in init, so it stays null until setInfo has run.
	/// </summary>
	private MainCore _root;


	private int remainCount;
	private int id;

	private void init()
	{
		TakeOffBtn.onClick.Add(new EventDelegate(this, "on_TakeOffBtn_click",new EventData(this)));
		_root = SceneConfig.instance()._root;

	}
	
	public void setInfo(JSONNode jsonData)
	{
		init();
		id = jsonData ["id"].AsInt;
		int quality = jsonData ["quality"].AsInt;
		string qualityName=string.Empty;//矿点品质

		Color mcolor=new Color();
		
		// Qualities 2, 3, 4 and 6 each pick a language-coded name and an icon tint. Any other
		// value leaves the name empty and the tint at the default Color, which is all zeros
		// including alpha.
		if (quality == 2) {
			qualityName = _root.getLanguageByCode(11045);
            mcolor = new Color(156f / 255f, 1f, 0.7254902f,1f);
		}else if (quality == 3) {
			qualityName = _root.getLanguageByCode(11046);
            mcolor = new Color(1f, 1f, 1f, 1f);  
		}else if (quality == 4) {
			qualityName = _root.getLanguageByCode(11047);
            mcolor = new Color(1f, 122f / 255f, 1f, 1f);  // #ff7aff
		}else if (quality == 6) {
			qualityName = _root.getLanguageByCode(11048);
            mcolor = new Color(1f, 180f / 255f, 180f / 255f, 1f); //ffb4b4
		}
        HeadIcon.color = mcolor;
		// The text colour uses one star above the quality, so quality 4 is coloured as 5 stars.
		Name.text = _root.getTextColorByStars (quality+1) +qualityName;
		remainCount=jsonData ["remainnums"].AsInt;
		RemainCount.text = remainCount+ string.Empty;
		int output=jsonData ["output"].AsInt;//年产量

        int level = _root.UserInfo ["level"].AsInt;
        int workseconds = jsonData["workseconds"].AsInt;
        // Production = (0.25 + level * 0.005) * output * workseconds / 100, computed in double and
        // then truncated. For example, level 10, output 200 and workseconds 7200 give 0.3 * 200 *
        // 7200 / 100 = 4320.
        Production.text = "[ffff00]" + ((int)((0.25 + level * 0.005) * output * workseconds / 100)).ToString() + "[-] " + _root.getLanguageByCode(10014);

        // Hours use integer division, so 5400 seconds displays as 1.
        ProfitTime.text = _root.getLanguageByCode(10307) + "[ff0000] "+workseconds/3600+" [ffffff]" + _root.getLanguageByCode(10259);
        // Same rate with 60 in place of workseconds: level 10 and output 200 give 0.3 * 60 * 200 /
        // 100 = 36.
        int input = (int)((0.25 + level * 0.005) * 60 * output / 100);

        ProfitValue.text = _root.getLanguageByCode(10306) + "[ffff00] "+ input + " [ffffff]" + _root.getLanguageByCode(10548);
	}

	private void on_TakeOffBtn_click()
	{
		// Only a count of exactly zero shows tip 10314; any other count goes ahead.
		if(remainCount==0)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10314));
		}
		else
		{
			// A new battle proxy is registered under the name C_BattleProxy before the 29-2
			// request is sent to that name, and this list control is removed afterwards.
			C_BattleProxy MineralBattleProxyControler =new C_BattleProxy();
			_root.MVCManagerInc.add_control("C_BattleProxy",MineralBattleProxyControler);
			JSONNode jsondata= new JSONClass(); 
			jsondata["code"] = "29-2";  // 向服务器发送采矿记录
			jsondata["flying_id"].AsInt=id;
			_root.MVCManagerInc.send("C_BattleProxy","get_data",jsondata);
			//当前列表不显示时关掉
			_root.MVCManagerInc.del_control("C_MineralInformation");

		}
	}
}
