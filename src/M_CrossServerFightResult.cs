using UnityEngine;
using SimpleJSON;

/// <summary>
/// Model of the CrossServerFightResult result; it keeps the fight reply given by FightParseState_show.
/// </summary>
public class M_CrossServerFightResult : ModelBase
{
	public C_CrossServerFightResult Controler;
	public JSONNode ResultData;
	
	public void getFileContent(JSONNode data)
	{
		ResultData = data;
	}
}
