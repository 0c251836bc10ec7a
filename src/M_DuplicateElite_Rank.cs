/*
 * Shows the elite copy ranking panel. init wires the close button, subscribes to "Php_40_9" and
 * sends the "40-9" request. The reply handler keeps the reply's "content" node, fills the player's
 * own rank, progress and time labels, then builds a scrolling list of entries. Row items live in
 * m_rankList and are reused on later fills. Destroy destroys those rows and unsubscribes. Closing
 * swaps this controller for the duplicate and game menu controllers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_DuplicateElite_Rank : ModelBase {
	
	public C_DuplicateElite_Rank Controler;
	public V_DuplicateElite_Rank Viewer;
	
	private JSONNode m_contentData;

	/// <summary>
	/// Rows created so far, in display order; row i shows entry i and is reused rather than
	/// recreated.
	/// </summary>
	private List<DuplicateEliteRankItem> m_rankList;
	
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		EventCenter.instance().asyn_add(this, "Php_40_9");
		
		m_rankList = new List<DuplicateEliteRankItem>();
		
		send_to_Php_40_9();
	}
	
	public void Destroy()
	{
		destroyGoodList();
		EventCenter.instance().remove(this, "Php_40_9");
	}
	
	private void initView()
	{
		JSONNode tempNode = m_contentData["userelitecopy"];
		// A "null" value means the player has no record, so all three labels get the same
		// localized fallback text.
		if (tempNode.Value == "null")
		{
			string temp = _root.getLanguageByCode(10434);
			Viewer.CurrentRank.text = temp;
			Viewer.CurrentPorgress.text = temp;
			Viewer.CurrentTime.text = temp;
		}
		else 
		{
			Viewer.CurrentRank.text = m_contentData["ranking"].Value;
			// Progress shows the "name" field of the "sg_elitecopy" row for the highest copy id
			// the player reached.
			Viewer.CurrentPorgress.text = getEliteCopyNameBgId(tempNode["max_elitecopy_id"].Value);
			Viewer.CurrentTime.text = StringUtil.getFormatTimeCN3(tempNode["passtime"].AsInt);
		}
		
		initScrollView(m_contentData["elitecopylist"] as JSONArray);
	}
	
	private void initScrollView(JSONArray tempList)
	{
		DuplicateEliteRankItem tempItem;
		Transform tempTrsf;
		// Counted before the loop, so index i reuses an existing row while i < listCount and
		// instantiates one otherwise.
		int listCount = m_rankList.Count;
		for (int i = 0; i < tempList.Count; i++)
		{
			if (i < listCount)
			{
				tempItem = m_rankList[i];
			}
			else
			{
				tempTrsf = Instantiate(Viewer.RankItemTrsf) as Transform;
				tempTrsf.parent = Viewer.Grid.transform;
				tempTrsf.localPosition = Vector3.zero;
				tempTrsf.localScale = Vector3.one;
				tempItem = tempTrsf.GetComponent<DuplicateEliteRankItem>();
				m_rankList.Add(tempItem);
			}
			// Rank is 1-based: entry 0 is shown as rank 1.
			tempItem.setInfo(tempList[i], i + 1);
		}
		StartCoroutine("resetPosition");
	}
	
	/// <summary>
	/// Started by name from initScrollView, so renaming it breaks that call; the 0.1 s wait happens
	/// before the grid is laid out and the scroll view reset.
	/// </summary>
	private IEnumerator resetPosition() {
		yield return new WaitForSeconds(0.1f);
		
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}
	
	private void destroyGoodList()
	{
		foreach (DuplicateEliteRankItem tempItem in m_rankList)
		{
			GameObject.Destroy(tempItem.gameObject);
		}
		m_rankList.Clear();
	}
	
	private string getEliteCopyNameBgId(string id)
	{
		return _root.getData("sg_elitecopy", id)["name"].Value;
	}
	
	private void Php_40_9(EventData e)
	{
		m_contentData = (e.Data as JSONNode)["content"];
		initView();
	}
	
	private void send_to_Php_40_9()
	{
		JSONNode json = new JSONClass();
		json["code"] = "40-9";
		json["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}
	
	private void on_CloseBtn_click()
	{
		_root.MVCManagerInc.del_control("C_DuplicateElite_Rank");
		_root.MVCManagerInc.add_control("C_Duplicate", new C_Duplicate());
		_root.MVCManagerInc.add_control("C_GameMenu", new C_GameMenu());
	}
}
