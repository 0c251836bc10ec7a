/*
 * Drives a reward popup. init hooks the close and claim buttons, and setInfo fills in one reward
 * icon and a coloured description. It then shows either an in-progress picture or the claim
 * button, depending on progress. Claiming sends a 38-28 request and closes the popup straight
 * away, without waiting for a reply.
 */
using UnityEngine;
using SimpleJSON;

public class M_JuBaoPen_Pop : ModelBase {
	public C_JuBaoPen_Pop Controler;
	public V_JuBaoPen_Pop Viewer;
	
	public void init() {
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click"));
		Viewer.GetRewardBtn.onClick.Add(new EventDelegate(this, "on_GetRewardBtn_click"));
	}
	
	public void Destroy() {

	}
	
	public void setInfo(JSONNode jsonData, string accumulateCopper, string againCount) {
		string rewardData = jsonData["rewarddata"].Value;
		
		C_CommonIcon controler = new C_CommonIcon();
		controler.Build(Viewer.CommonIconTrsf.gameObject, transform);
		controler.Modeler.setRewardInfo(rewardData);

		string stringAccumulate = "[a40000]" + accumulateCopper + "[-]";
		string stringAgain = "[a40000]" + againCount + "[-]";
		// The [a40000]…[-] and [000000]…[-] wrappers are NGUI colour tags, so the two inserted
		// values stand out in a different colour from the surrounding text.
		Viewer.Desc.text = "[000000]" + StringUtil.formatString(11072, stringAccumulate, stringAgain) + "[-]";
		
		int count = jsonData["count"].AsInt;
		int completecount = jsonData["complete"].AsInt;
		// Only two cases are handled: below the target shows the in-progress picture, and exactly
		// at it shows the claim button. A count above completecount leaves both objects as they
		// already were.
		if(count < completecount) {
			Viewer.InprogressPic.SetActive(true);
			Viewer.GetRewardBtn.gameObject.SetActive(false);
		} else if(count == completecount) {
			Viewer.InprogressPic.SetActive(false);
			Viewer.GetRewardBtn.gameObject.SetActive(true);

		}
	}
	private void on_CloseBtn_click() {
		_root.MVCManagerInc.del_control ("C_JuBaoPen_Pop");
	}
	
	private void on_GetRewardBtn_click() {
		JSONClass json = new JSONClass();
		json ["code"] = "38-28";
		json ["data"]["type"] = "3";
		_root.NetProxyInc.send_to_socket_php(json);
		
		// Closing reuses the close handler, so the popup is removed in the same frame the request
		// is sent.
		on_CloseBtn_click();
	}
}
