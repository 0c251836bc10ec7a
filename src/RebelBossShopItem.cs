/*
 * Runs one buy row shared by two shops. The EliteShopGood overload of setInfo sets m_tag 0 for the
 * rebel boss shop, and the JSON overload sets m_tag 1 for the contest shop. Each overload fills
 * the icon, name, remaining count and cost labels, and stores the values the click needs. On
 * click, the row checks the player can pay, opens a C_BuyProp panel and records the selection on
 * that shop's model. Awake must run before setInfo so that _root is set.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class RebelBossShopItem : MonoBehaviour {

	public Transform CommonIcon;
	public UISprite CostIcon;
	public UIAtlas[] CostAtlas;
	public UILabel Name;
	public UILabel Count;
	public MVCEventTrigger ChgeBtn;
	public Transform ChgeBtnObj;
	public UILabel Desc;

	public Transform BuyPropPanel;
	//道具信息
	public UILabel Cost1;
	public UILabel Cost2;
	public GameObject CostObj1;
	public GameObject CostObj2;

	private MainCore _root;
	private EliteShopGood m_goodData;
	private JSONClass m_goodInfo;

	/// <summary>
	/// Set to 0 for an EliteShopGood row or 1 for a JSON row; on_ChgeBtn_click branches on it.
	/// </summary>
	private int m_tag;
	private int m_index;
	private string m_shopId = string.Empty;
	private string[][] m_costStrs;
	/// <summary>
	/// A value of -1 means no cost of that kind. The tag 0 click tests each cost with &gt; 0, so
	/// unset costs are skipped.
	/// </summary>
	private int m_cost1 = -1;
	private int m_cost2 = -1;
	private int m_battleValue;
	private int m_medal;
	private int m_ownCount;

	private void Awake(){
		init();
	}
	
	private void init(){
		ChgeBtn.onClick.Add(new EventDelegate(this, "on_ChgeBtn_click", new EventData(this, null)));
		_root = SceneConfig.instance ()._root;
	}

	public void setInfo(EliteShopGood goodData, int index, int battleValus){
		m_tag = 0;
		m_index = index;
		m_goodData = goodData;
		m_shopId = goodData.getId ();
		m_battleValue = battleValus;
		string rewardInfo = goodData.getRewardData ();

		C_CommonIcon tempCommon = new C_CommonIcon();
		tempCommon.Build(CommonIcon.gameObject,transform);
		tempCommon.Modeler.setRewardInfoWithoutBgAndName (rewardInfo);
		Name.text = _root.getTextColorByStars (tempCommon.Modeler.color) + goodData.getName ();

		// Example: counts 5 and buynums 2 give remaining 3, shown as (3 / 5).
		int _counts = goodData.getCounts ();
		int _buyCount = goodData.getBuyNums ();
		int _num = _counts - _buyCount;
		Count.text = "（" + _num + " / " + _counts + "）";

		if (goodData.getType () != 7) {
			Count.gameObject.SetActive(false);
			Desc.gameObject.SetActive(true);
			Desc.text = _root.getLanguageByCode(10045).Replace("$X$", _num.ToString());
		}
		else{
			Desc.gameObject.SetActive(false);
			// Keeps x and moves the button to y 0 and z 0.
			ChgeBtnObj.localPosition = new Vector3(ChgeBtnObj.localPosition.x,0,0);
			int ownCount = 0;
			if (goodData.isHasGood) {
				ownCount = goodData.getCount ();
			}
			Count.text = "（" + ownCount + " / " + goodData.getCombineneeds () + "）";
		}

		string _cststr = goodData.getCost();
		//需要两个道具时候，2行代价
		m_costStrs= StringUtil.str2Array(_cststr);
		// Field 1 of each parsed cost row selects the branch, and field 2 is parsed as an int
		// amount.
		int _len = m_costStrs.Length;
		//一个道具的时候
		if (_len == 1) {
			//代价是战斗值
			if (m_costStrs[0][1] == "10") {
				//将第二个道具显示隐藏了
				CostObj2.SetActive(false);
				m_cost1 = int.Parse(m_costStrs[0][2]);
				Cost1.text = m_cost1.ToString();
			}
			else if (m_costStrs[0][1] == "60018"){
				CostObj1.SetActive(false);
				CostObj2.transform.localPosition = new Vector3(20,0,0);
				m_cost2 = int.Parse(m_costStrs[0][2]);
				Cost2.text = m_cost2.ToString();
			}
		}
		//两个道具的话
		else if (_len == 2){
			// With two rows, the first becomes m_cost1 and the second m_cost2 whatever their ids.
			// The click checks them against battle value and held item 60018, in that order.
			m_cost1 = int.Parse(m_costStrs[0][2]);
			Cost1.text = m_cost1.ToString();

			m_cost2 = int.Parse(m_costStrs[1][2]);
			Cost2.text = m_cost2.ToString();
		}

		// With none left, the button is tinted and its collider disabled, so it takes no clicks.
		if (_num == 0) {
			ChgeBtn.GetComponent<UISprite>().color = Color.blue;
			ChgeBtn.collider.enabled = false;		
		}
	}

	public void setInfo(SimpleJSON.JSONNode josnData, int index, int medal){
		m_tag = 1;
		m_index = index;
		m_shopId = josnData ["id"].Value;
		m_medal = medal;

		string rewardInfo = josnData ["rewarddata"].Value;
		C_CommonIcon tempCommon = new C_CommonIcon();
		tempCommon.Build(CommonIcon.gameObject,transform);
		tempCommon.Modeler.setRewardInfoWithoutBgAndName (rewardInfo);
		Name.text = _root.getTextColorByStars (tempCommon.Modeler.color) + tempCommon.Modeler.name;

		int _counts = josnData ["counts"].AsInt;
		int _buyCount = josnData ["buynums"].AsInt;
		int _num = _counts - _buyCount;
		Count.text = "（" + _num + " / " + _counts + "）";

		Count.gameObject.SetActive(false);
		Desc.gameObject.SetActive(true);
		Desc.text = _root.getLanguageByCode(10045).Replace("$X$", _num.ToString());

		// The cost string is expanded by getRewardInfo for its icon and count, and also split on
		// '|' here. Field 0 of "1" selects CostAtlas[0] and the medal total. Any other value
		// selects CostAtlas[1] and the bag count of item id field 1.
		JSONNode _costInfo = StringUtil.getRewardInfo(_root, josnData ["cost"].Value);
		string[] _costStrs = josnData["cost"].Value.Split('|');
		//是战功
		if(_costStrs[0] == "1"){
			CostIcon.atlas = CostAtlas[0];
			m_ownCount = m_medal;
		}
		//否则就是道具
		else{
			CostIcon.atlas = CostAtlas[1];
			// Only the first bag entry is counted. If none is found, m_ownCount keeps its earlier
			// value.
			List<Goods> _ownGoodInfo = _root.BagDataInc.getGoodsByItemId(int.Parse(_costStrs[1]));
			if(_ownGoodInfo != null && _ownGoodInfo.Count > 0)
				m_ownCount = _ownGoodInfo[0].getCount();
		}

		CostObj2.SetActive(false);
		CostIcon.spriteName = _costInfo ["icon"].Value;
		m_cost1 = _costInfo ["count"].AsInt;
		Cost1.text = m_cost1.ToString();

		if (_num == 0) {
			ChgeBtn.GetComponent<UISprite>().color = Color.blue;
			ChgeBtn.collider.enabled = false;		
		}

		//组包奖励信息 供显示使用
		m_goodInfo = new JSONClass ();
		// m_goodInfo gathers what the buy panel needs for a contest purchase; the click hands it
		// to setContestShopInfo.
		m_goodInfo ["id"] = josnData ["id"].Value;
		m_goodInfo ["counts"] = josnData ["counts"];
		m_goodInfo ["cost"] = m_cost1.ToString();
		m_goodInfo ["owncount"] = m_ownCount.ToString();
		m_goodInfo ["name"] = tempCommon.Modeler.name;
		m_goodInfo ["icon"] = _costInfo ["icon"].Value;
		m_goodInfo ["type"] = _costStrs[0];
		m_goodInfo ["rewarddata"] = josnData ["rewarddata"];
	}

	private void on_ChgeBtn_click ()
	{
		if (m_tag == 0) {
			// Example: m_cost1 300 with battle value 250 shows tip 11058 and stops. An m_cost1 of
			// -1 skips the check.
			if(m_cost1 > 0 && m_battleValue < m_cost1){
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11058));
				return;
			}
			
			List<Goods> templist = _root.BagDataInc.getGoodsByItemId (60018);
			// Sums the held amount of item 60018 across its bag entries.
			int _held = 0;
			foreach (Goods _g in templist) _held += _g.getCount ();
			if (m_cost2 > 0 && _held < m_cost2) {
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11059));
				return;
			}
			
			// Both branches open the same C_BuyProp panel: a copy of BuyPropPanel under NGUIRoot,
			// registered with the MVC manager.
			Transform _buyLine = Instantiate (BuyPropPanel) as Transform;
			_buyLine.parent = SceneConfig.instance ().NGUIRoot;
			_buyLine.localPosition = Vector3.zero;
			_buyLine.localScale = Vector3.one;
			C_BuyProp _control = new C_BuyProp ();
			this._root.MVCManagerInc.add_control ("C_BuyProp", _control);
			_control.Build (_buyLine.gameObject, this.transform);
			//存储索引
			(_root.MVCManagerInc.get_model("C_RebelBoss_Shop") as M_RebelBoss_Shop).setSelectGoodIndex(m_index);
			
			_control.Modeler.setRebelBossShopInfo (m_goodData);
		} 
		//竞技场商店
		else if (m_tag == 1) {
			// There is no > 0 guard here, so m_cost1 is always compared with m_ownCount.
			if(m_ownCount < m_cost1){
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1292));
				return;
			}
			
			Transform _buyLine = Instantiate (BuyPropPanel) as Transform;
			_buyLine.parent = SceneConfig.instance ().NGUIRoot;
			_buyLine.localPosition = Vector3.zero;
			_buyLine.localScale = Vector3.one;
			// Unlike branch 0, the index stored on M_Contest_Shop below is int.Parse(m_shopId),
			// not m_index. For example, id "12" stores 12.
			C_BuyProp _control = new C_BuyProp ();
			this._root.MVCManagerInc.add_control ("C_BuyProp", _control);
			_control.Build (_buyLine.gameObject, this.transform);
			//存储索引
			(_root.MVCManagerInc.get_model("C_Contest_Shop") as M_Contest_Shop).setSelectGoodIndex(int.Parse(m_shopId));
			_control.Modeler.setContestShopInfo(m_goodInfo);
		}
	}
}
