/*
 * One selectable server-area entry in the login list. setInfo shows the area name, with the player
 * count in parentheses when there is at least one user. It picks a tag sprite from the status
 * field and binds the background button. Clicking sends this entry's index to the C_Login
 * controller as the last-login choice.
 */
using UnityEngine;
using SimpleJSON;
public class LoginAreaItem : MonoBehaviour
{
	public MVCEventTrigger BgBtn;
    public UILabel AreaName;
	public UISprite AreaTag;
	public UISprite AreaBg;
    public GameObject RoleTag;
    public GameObject MaintenanceTag;
    MainCore _root;
	int index;
	public LoginAreaItem()
	{
		_root = SceneConfig.instance()._root;
	}

    public void setInfo(JSONNode areaData,int _index)
    {
        index = _index;
        var playerCount = areaData["userlist"].Count;
        var groupname = areaData["name"].Value;        
        if (playerCount > 0)
        {
            // For example, an area with 3 users in userlist shows as "name （3）".
            groupname += " （" + playerCount + "）";
        }        
        AreaName.text = groupname;
		// "new", "hot" and "full" set tag sprites, and "new" also swaps the background. "hidden"
		// deactivates the whole entry, and "close" shows the maintenance mark. Any other status
		// hides the tag.
		string statu = (string)areaData["status"];
		if(statu=="new")
		{	
			AreaTag.spriteName ="n1";
			AreaBg.spriteName ="bt_001a";
		}
        else if (statu == "hot")
        {
            AreaTag.spriteName = "n2";
        }
        else if (statu == "full")
        {
            AreaTag.spriteName = "n3";
        }
		else if(statu =="hidden")
		{
			gameObject.SetActive(false);
		}
        else if (statu == "close")
        {
            MaintenanceTag.gameObject.SetActive(true);
            AreaTag.gameObject.SetActive(false);
        }
		else
		{
			AreaTag.gameObject.SetActive(false);
		}

		BgBtn.onClick.Add(new EventDelegate(this, "on_AreaBt_click", new EventData(this, null)));
	}
    //选中区域
    public void on_AreaBt_click(EventData e)
	{
		// The index given to setInfo identifies this area to C_Login.
		_root.MVCManagerInc.send("C_Login", "setLastLogin",index);
	}
}
