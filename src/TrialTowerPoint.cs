using UnityEngine;
using SimpleJSON;

/// <summary>
/// One floor marker on the trial tower: the sg_tower name and icon of its floor, and the battle
/// flag on the floor being fought. Tapping it asks M_TrialTower to challenge that floor.
/// </summary>
public class TrialTowerPoint : MonoBehaviour {
	public UILabel LayerName;
	public UISprite Icon;
	public GameObject BattleFlag;
	public MVCEventTrigger PointBtn;

	private string layerName = string.Empty;

	public void setInfo(int layer)
	{
		JSONNode row = SceneConfig.instance()._root.getData("sg_tower", layer.ToString());
		if (row != null) {
			layerName = row["name"].Value;
			LayerName.text = layerName;
			Icon.spriteName = row["icon"].Value;
		}
		BattleFlag.SetActive(false);
		PointBtn.onClick.Clear();
		PointBtn.onClick.Add(new EventDelegate(this, "on_PointBtn_click", new EventData(this, null)));
	}

	public void setBattleState()
	{
		BattleFlag.SetActive(true);
	}

	public void hideBattleState()
	{
		BattleFlag.SetActive(false);
	}

	/// <summary>
	/// The marker shows a sprite, so there is no texture of its own to release.
	/// </summary>
	public void ReleaseTexture()
	{
	}

	private void on_PointBtn_click(EventData e)
	{
		(SceneConfig.instance()._root.MVCManagerInc.get_model("C_TrialTower") as M_TrialTower).TrialTowerPointChallenge(layerName);
	}
}
