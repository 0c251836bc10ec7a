/*
 * Shows a money tree battle result from the reply's "content": damage and copper labels, a purse
 * refresh and, when present, the duplicate model's activity copies. Confirm loads the controllers
 * listed under "DuplicateOther" in MVCConfig.
 */
using UnityEngine;
using SimpleJSON;

public class M_MoneyTreeRewards : ModelBase {

	public V_MoneyTreeRewards Viewer;
	
	public C_MoneyTreeRewards Controler;
	
	public void init()
	{
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_click", new EventData(this, null)));
	}
	
	public void getFileContent(JSONNode data)
	{
		Viewer.Damage.text = (string)data["content"]["damage"];
		Viewer.Silver.text = (string)data["content"]["fixedresource"]["copper"];
		JSONNode activityList = data["content"]["activitycopylist"];
		_root.RefreshPurse(data["content"]["purse"], false);
		
		// Without an activity list the duplicate model is left untouched; with one, that model
		// must be registered.
		if (activityList != null)
		{
			(_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).refreshActivityCopy(activityList as JSONArray);
		}
	}
	
	public void Destroy()
	{
	}
	
	public void on_ConfirmBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateOther"]);
	}
}
