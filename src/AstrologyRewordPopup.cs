using UnityEngine;

/// <summary>
/// One row of the star reward popup. The reward is "type|id|count|state" (state 1 = claimed, as
/// M_Astrology.SetReward reads it); the claim button shows once the stars reach the row's need and
/// sends 22-4 with the row index through the popup's model.
/// </summary>
public class AstrologyRewordPopup : MonoBehaviour {
	public Transform IconTrsf;
	public UILabel NeedStar;
	public MVCEventTrigger GetBtn;
	public GameObject Received;

	private C_CommonIcon icon;
	private int index;

	public void setInfo(string reward, int curStars, string needStars, int _index)
	{
		index = _index;
		if (icon == null) {
			icon = new C_CommonIcon();
			icon.Build(IconTrsf.gameObject, transform);
		}
		icon.Modeler.setRewardInfo(reward);
		NeedStar.text = needStars;
		string[] parts = reward.Split('|');
		bool claimed = parts.Length > 3 && parts[3] == "1";
		Received.SetActive(claimed);
		GetBtn.gameObject.SetActive(!claimed && curStars >= int.Parse(needStars));
		GetBtn.onClick.Clear();
		GetBtn.onClick.Add(new EventDelegate(this, "on_GetBtn_click", new EventData(this, null)));
	}

	private void on_GetBtn_click(EventData e)
	{
		(SceneConfig.instance()._root.MVCManagerInc.get_model("C_AstrologyRewordPopup") as M_AstrologyRewordPopup).send_to_Php_22_4(index.ToString());
	}
}
