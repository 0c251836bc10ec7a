using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model of the BossAccount result; it keeps the fight reply given by FightParseState_show.
/// </summary>
public class M_BossAccount : ModelBase
{
	public C_BossAccount Controler;
	public JSONNode ResultData;
	
	public void getFileContent(JSONNode data)
	{
		ResultData = data;
	}
}
