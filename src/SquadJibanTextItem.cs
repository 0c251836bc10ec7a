/*
 * Fills one bond text row. init shows a name and the data's intro field. initJibanTitle instead
 * shows a hero's icon, a frame chosen by star color, and language code 10479 formatted with the
 * adds count.
 */
using UnityEngine;
using SimpleJSON;
public class SquadJibanTextItem : MonoBehaviour {

	public UILabel Name;
	public UILabel Desc;
	public UISprite IconBg;
	public UISprite Icon;
	public UISprite Bg;

    private int comingType = 0;

	public void init(string _name, JSONNode data){
		Name.text = _name;
		Desc.text = data["intro"];
	}

	public void initJibanTitle(Hero hero, int adds)
	{
		// comingType must be set through SetComingType before this call. 0 uses the hero's name, 1
		// the other user's name, and any other value leaves Name unchanged.
		if(comingType == 0)
		{
			Name.text = hero.getName();
		}
		else if(comingType == 1)
		{
			Name.text = hero.getOtherUserName();
		}
		Desc.text = string.Format(SceneConfig.instance()._root.getLanguageByCode(10479), adds);
		Icon.spriteName = hero.getHeadpic();
		IconBg.spriteName = HeroUtil.getIconBgByStar(hero.getColor());
	}

    public void SetComingType(int _comingType)
    {
        this.comingType = _comingType;
    }
}
