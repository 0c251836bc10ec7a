using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model of the PkFightResult result; it keeps the fight reply given by FightParseState_show.
/// </summary>
public class M_PkFightResult : ModelBase
{
	public C_PkFightResult Controler;
	public JSONNode ResultData;
	
	public void getFileContent(JSONNode data)
	{
		ResultData = data;
	}
}
