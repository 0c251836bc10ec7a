using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model of one contest reward row; the first commit gives only the entry it is handed.
/// </summary>
public class M_ContestRewardItem : ModelBase {
	public C_ContestRewardItem Controler;
	public JSONNode info;

	public void setRewardPreviewInfo(JSONNode _info)
	{
		info = _info;
	}
}
