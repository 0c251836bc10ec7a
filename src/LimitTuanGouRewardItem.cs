/*
 * One row of the refund list. setInfo builds a common icon and shows the name, original price and
 * refund. It picks either the button or the in-progress state. The button sends request 20-4, and
 * M_LimitTuanGou_RewardCenter.Php_20_4 handles the reply.
 */
using UnityEngine;
using SimpleJSON;

public class LimitTuanGouRewardItem : MonoBehaviour {
	public UILabel Name;
	public Transform CommonIconTrsf;
	public UILabel SellPrice;
	public UILabel ReturnGold;
	public MVCEventTrigger GetRewardBtn;
	public GameObject InprogressPic;
	private string m_itemId;

	void Awake(){
		GetRewardBtn.onClick.Add(new EventDelegate(this,"on_GetRewardBtn_click",new EventData(this,null)));
	}

	public void setInfo(JSONNode jsonData){
		m_itemId = jsonData["id"].Value;
		C_CommonIcon tempControl = new C_CommonIcon();
		tempControl.Build(CommonIconTrsf.gameObject,this.transform);
		tempControl.Modeler.setRewardInfo(jsonData["item"].Value);
		tempControl.Modeler.setIconBg2();
		int star = tempControl.Modeler.star;
		Name.text = HeroUtil.getTextColorBgStar(star) + tempControl.Modeler.name;
		// The tier 1 price divided by its element 0, truncated: 80 / 0.8 gives 100.
		int price = (int)(jsonData["discount1"][2].AsInt / jsonData["discount1"][0].AsFloat);
		SellPrice.text = price.ToString();
		ReturnGold.text = jsonData["refundgold"].Value;
		string status = jsonData["status"].Value;
		// Any other status leaves both objects unchanged.
		if (status == "inprogress"){
			GetRewardBtn.gameObject.SetActive(false);
			InprogressPic.SetActive(true);
		} else if (status == "completed"){
			GetRewardBtn.gameObject.SetActive(true);
			InprogressPic.SetActive(false);
		}
	}

	void send_to_Php_20_4(){
		JSONClass jsonSend = new JSONClass();
		jsonSend["code"] = "20-4";
		jsonSend["data"]["limitdiscount_id"] = m_itemId;
		SceneConfig.instance()._root.NetProxyInc.send_to_socket_php(jsonSend,true);
	}

	void on_GetRewardBtn_click(){
		send_to_Php_20_4();
	}

}
