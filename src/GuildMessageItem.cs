/*
 * Fills one guild message row from a message record: sender name, level and icon from its
 * userinfo, formatted creation time, content, and a rank badge.
 */
using UnityEngine;
using SimpleJSON;

public class GuildMessageItem : MonoBehaviour 
{
    public UISprite Icon;
    public UISprite IconBg;
    public UILabel Name;
    public UILabel Level;
    public UILabel Time;
    public UILabel Prof;
    public UILabel Content;
    public GameObject[] Rank;

	public void initData(JSONNode data)
	{
        Icon.spriteName = string.Empty;
		JSONNode userinfo = data["userinfo"];
		Name.text = userinfo["nickname"];
        Level.text = userinfo["level"];
        Time.text = DateTimeUtil.time_to_string_e8(data["createtime"].AsDouble);
        Icon.spriteName = HeroUtil.getUserIconSpriteName(userinfo["gender"].AsInt);
        Content.text = data["content"];
        int rank = data["rank"].AsInt;
        // Shows only the badge at index rank and hides the rest; a rank outside 0 to 2 shows none,
        // and Rank needs three entries.
        for (int i = 0; i < 3; i++ )
        {
            if (i == rank)
            {
                Rank[i].SetActive(true);
            }
            else
            {
                Rank[i].SetActive(false);
            }
        }
	}

    /// <summary>
    /// Removes the whole row GameObject, not just this component.
    /// </summary>
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
