/*
 * Shows one row of the score-exchange list. setInfo builds a reward icon from the row's
 * rewarddata, loads the item named by its second '|' field for the name, and shows the cost. The
 * exchange button opens a C_BuyProp window after adding index, name, a maximum of 99 and the
 * current score to the row's JSON.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class ScoreExchgeItem :MonoBehaviour
{
	public Transform Icon;
	public UILabel Name;
	public UILabel CostScore;
	public MVCEventTrigger ExchgeBtn;
	public Transform GoodUsePropPanel;

	private MainCore _root;
	private Goods goodData;

	private JSONNode m_jsonData;
	private string m_index;
	private string curScore;

	private void init()
	{
		ExchgeBtn.onClick.Add(new EventDelegate(this, "on_ExchgeBtn_click", new EventData(this)));
		
		_root = SceneConfig.instance()._root;
	}

	public void setInfo(JSONNode jsonData ,string index,string curScore)
	{
		init();
		m_jsonData = jsonData;
		m_index = index;
		this.curScore = curScore;
		string rewardDatas = jsonData["rewarddata"].Value;
		C_CommonIcon controler = new C_CommonIcon();
		controler.Build(Icon.gameObject, transform);
		controler.Modeler.setRewardInfoWithoutBgAndName(rewardDatas);
		
		// rewarddata needs at least two '|'-separated fields; for a|b|c the id is b.
		string itemID = rewardDatas.Split('|')[1];
		goodData = SceneConfig.instance()._root.BagDataInc.LoadSampleById(itemID);
		Name.text = goodData.getName();
		CostScore.text = jsonData["cost"].Value;
	}
	private void chgeJsonData(){

		m_jsonData["index"] = m_index;
        m_jsonData["name"] = goodData.getName();
        m_jsonData["maxbuynums"] = "99";
        m_jsonData["score"] = curScore;
	}

	private void on_ExchgeBtn_click()
	{
		Transform propWindow = Instantiate(GoodUsePropPanel) as Transform;
		// The window is parented four levels above this row rather than under it.
		propWindow.parent = transform.parent.parent.parent.parent;
		propWindow.localPosition = Vector3.zero;
		propWindow.localScale = Vector3.one;

		C_BuyProp controler = new C_BuyProp();
		_root.MVCManagerInc.add_control("C_BuyProp", controler);
		controler.Build(propWindow.gameObject, transform);
		chgeJsonData();
		controler.Modeler.setHeroIncomingInfo(m_jsonData);
	}
}
