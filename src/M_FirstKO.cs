/*
 * Shows the first-win reward panel. setInfo keeps the reply node and shows renown, gold and a head
 * texture from the info node. Confirming applies the reply's purse, opens a reward window and
 * removes this controller when that window closes. Destroy releases the "FirstWin" texture group
 * that setInfo loaded into.
 */
using UnityEngine;
using SimpleJSON;

public class M_FirstKO : ModelBase {

	public C_FirstKO Controler;
	public V_FirstKO Viewer;
	
	private JSONNode m_contentData;
		
	public void init()
	{
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_click", new EventData(this, null)));
	}
	
	public void Destroy()
	{
		SceneConfig.instance().ReleaseTexture("FirstWin");
	}
	
	public void setInfo(JSONNode jsonData, JSONNode info)
	{
		m_contentData = jsonData;
		Viewer.RenownValue.text = info["firstrenown"].Value;
		Viewer.GoldValue.text = info["firstgold"].Value;
		Viewer.HeroIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + info["texturename"].Value, "FirstWin");
		Viewer.HeroIcon.MakePixelPerfect();
		// Applied after MakePixelPerfect, so the icon ends at 90% of its native size.
		Viewer.HeroIcon.transform.localScale = new Vector3(0.9f, 0.9f, 1);
	}
	
	private void onCloseView() {
		_root.MVCManagerInc.del_control("C_FirstKO");
	}
	
	private void on_ConfirmBtn_click()
	{
		JSONNode reward = m_contentData["rewards"];
		RewardData rewardData = new RewardData();
		rewardData.init(_root, reward);
		
		_root.RefreshPurse(m_contentData["purse"], false);
		
		Transform signInRewardPanel = Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
		signInRewardPanel.parent = SceneConfig.instance().NGUIRoot;
		signInRewardPanel.localPosition = Vector3.zero;
		signInRewardPanel.localScale = Vector3.one;
		C_RewardWindow RewardTable = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", RewardTable);
		RewardTable.Build(signInRewardPanel.gameObject, this.transform);
		RewardTable.Modeler.setInfo(rewardData);
		// Closing the reward window also removes C_FirstKO.
		RewardTable.Modeler.OnCloseClick = onCloseView;
	}
}
