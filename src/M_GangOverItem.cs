/*
 * Fills one gang fight result row with rank, nickname and damage; i is shown as given, not
 * incremented.
 */
using UnityEngine;
using SimpleJSON;

public class M_GangOverItem : ModelBase 
{
    public V_GangOverItem Viewer;//界面引用
    public C_GangOverItem Controller;//控制器引用

	public void init(JSONNode _json,int i)
    {
        Viewer.Rank.text = i+"";
        Viewer.Name.text = _json["nickname"];
        Viewer.Damage.text = _json["damage"];

    }

	public void Destroy()
    {
    }

}
