/*
 * Shows one row of the hero-draw list. M_HeroIncoming calls setInfo with a godraidlist entry and
 * its 1-based position, and the row shows the sg_hero data, the remaining draws and the ten-draw
 * cost. The one-draw button sends a type 2, count 1 request at once. The ten-draw button opens a
 * confirm panel whose confirm sends count 10. Before sending, both store the row's zero-based
 * index on the M_HeroIncoming model so the reply can read this row's costs.
 */
using SimpleJSON;
using UnityEngine;

public class HeroIncomingItem : MonoBehaviour
{
	public UISprite NumFlagPic;
	public UITexture Icon;
	public UISprite IconBg;
	public UILabel Name;
	public UILabel RemainCount;
	public UILabel TenCardCost;
	public MVCEventTrigger OneCardBtn;
	public MVCEventTrigger TenCardBtn;
	public Transform TipPanelTrsf;

	/// <summary>
	/// Picked by the 1-based position passed to setInfo, so only positions up to 9 are in range.
	/// </summary>
	private string[] numFlags = new string[] { "w_0009", "w_0024", "w_0048", "w_0069", "w_0089", "w_0110", "w_0124", "w_0134", "w_0141", "w_0151" };
	/// <summary>
	/// Indexed by the hero's star count minus one, so stars 1 to 7 are valid; a 3-star hero takes
	/// the third entry.
	/// </summary>
	private string[] iconBgs = new string[] { "aa000", "aa000", "aa001", "aa002", "aa003", "aa004", "aa005" };

	private string m_index;
	private MainCore _root;
	private JSONNode m_heroData;
	private int m_remainCount;
	private bool m_inited;

	/// <summary>
	/// Called on every setInfo; the click handlers are added only on the first call.
	/// </summary>
	private void init()
	{
		if (m_inited) return;
		m_inited = true;
		OneCardBtn.onClick.Add(new EventDelegate(this, "on_OneCardBtn_click", new EventData(this)));
		TenCardBtn.onClick.Add(new EventDelegate(this, "on_TenCardBtn_click", new EventData(this)));

		_root = SceneConfig.instance()._root;
	}

	public void setInfo(JSONNode jsonData,int index)
	{
		init();

		// Position 1 becomes "0", the zero-based index sent in requests and used by M_HeroIncoming
		// to read godraidlist.
		m_index = (index - 1).ToString();

		string headID = jsonData["headid"].Value;
		m_heroData = _root.getData("sg_hero", headID);
		NumFlagPic.spriteName = numFlags[index];
		Icon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + m_heroData["quanjiangpic"].Value, "HeroIncomingItem");
		int id = m_heroData["stars"].AsInt -1;
		IconBg.spriteName = iconBgs[id];
		Name.text = m_heroData["name"].Value;

		int buyCounts = jsonData["buycounts"].AsInt;
		int counts =jsonData["counts"].AsInt;
		// With counts 5 and buycounts 2 this gives 3, shown as "3/5". Zero or less blocks both
		// draw paths.
		m_remainCount = counts- buyCounts;
		RemainCount.text =m_remainCount+ "/" + counts;
		TenCardCost.text = jsonData["10cost"].Value;
	}

	private void send_to_Php_38_26()
	{
		if (m_remainCount <= 0) {
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (11067));
			return;
		}
		// The request goes out only when checkBagFull(true) returns -1; otherwise nothing is sent
		// here.
		if (BagData.instance().checkBagFull(true) == -1)
		{
			(_root.MVCManagerInc.get_model("C_HeroIncoming") as M_HeroIncoming).setDrawCardIndex(m_index);
			JSONNode json = new JSONClass();
			json["code"] = "38-26";
			json["data"] = new JSONClass();
			json["data"]["type"] = "2";
			json["data"]["count"] = "10";
			json["data"]["index"] = m_index;
			_root.NetProxyInc.send_to_socket_php(json, true);
		}
	}

	private void on_OneCardBtn_click()
	{
		if (m_remainCount <= 0) {
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (11067));
			return;
		}

		if (BagData.instance().checkBagFull(true) == -1)
		{
			(_root.MVCManagerInc.get_model("C_HeroIncoming") as M_HeroIncoming).setDrawCardIndex(m_index);
			JSONNode json = new JSONClass();
			json["code"] = "38-26";
			json["data"] = new JSONClass();
			json["data"]["type"] = "2";
			json["data"]["count"] = "1";
			json["data"]["index"] = m_index;
			_root.NetProxyInc.send_to_socket_php(json, true);
		}
	}

	private void on_TenCardBtn_click()
	{
		Transform tipPanelTrsf = Instantiate(TipPanelTrsf) as Transform;
		// The panel is parented four levels above this row rather than under it.
		tipPanelTrsf.parent = transform.parent.parent.parent.parent;
		tipPanelTrsf.localPosition = Vector3.zero;
		tipPanelTrsf.localScale = Vector3.one;
		TipPanel script = tipPanelTrsf.GetComponent<TipPanel>();
		script.init(
			_root.getLanguageByCode(10059),
			string.Format(_root.getLanguageByCode(11036), "[D89B0F]" + TenCardCost.text + "[-]",
			"[ff00ff]" + _root.getLanguageByCode(11037) + "[-]")
			);
		// The remaining-count and bag checks run only when the player confirms, not when the panel
		// opens.
		script.confirm = send_to_Php_38_26;
	}
}
