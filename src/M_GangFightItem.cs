/*
 * Fills one ranking row of the gang fight from a JSON record.
 */
using UnityEngine;
using SimpleJSON;

public class M_GangFightItem : ModelBase 
{
    public V_GangFightItem Viewer;//界面引用
    public C_GangFightItem Controller;//控制器引用

    public void init(JSONNode _json, int i)
    {
        // The index is zero-based, so i = 0 shows rank 1.
        Viewer.Rank.text = (i + 1) + "";
        Viewer.Name.text = _json["nickname"];
        Viewer.HitValue.text = _json["damage"];
        Viewer.PlayerState.text = role_state(_json["type"]);
    }

    public void Destroy()
    {
       
    }
   public string role_state(string _str)
   {
       // Types "1" and "2" map to language codes 10580 and 10581; any other value yields an empty
       // label.
       if (_str == "1")
       { return _root.getLanguageByCode(10580); }
       else if (_str == "2")
       { return _root.getLanguageByCode(10581); }
       else { return ""; }
   }
}
