using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// One floor row of the tower reward list (33-12 towerinfolist entry): the floor label and one
/// common icon per entry of the comma list drop_item_ids, as the reward box of M_TrialTower shows.
/// </summary>
public class M_TrialRewardItem : ModelBase {
	public V_TrialRewardItem Viewer;
	public C_TrialRewardItem Controler;

	private List<C_CommonIcon> icons = new List<C_CommonIcon>();

	public void init(int id, JSONNode drop_item_ids)
	{
		Viewer.Layer.text = _root.getLanguageByCode(10264) + id + _root.getLanguageByCode(10431);
		string ids = drop_item_ids.Value;
		if (ids == string.Empty) return;
		foreach (string reward in ids.Split(',')) {
			Transform temp = Instantiate(Viewer.Item) as Transform;
			temp.parent = Viewer.Grid.transform;
			temp.localScale = Vector3.one;
			C_CommonIcon icon = new C_CommonIcon();
			icon.Build(temp.gameObject, transform);
			icon.Modeler.setRewardInfo(reward);
			icons.Add(icon);
		}
		Viewer.Grid.Reposition();
	}

	public void Destroy()
	{
		foreach (C_CommonIcon icon in icons) icon.Destroy();
		icons.Clear();
	}
}
