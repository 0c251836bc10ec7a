/*
 * One row pairing a hero with a bond entry. The overloads fill the same labels from either a
 * config node ("intro", "name") or a Goods. The hero's colour picks both the name's colour prefix
 * and the icon background.
 */
using UnityEngine;
using SimpleJSON;

public class TreasureJibanItem :  MonoBehaviour
{
	public UILabel HeroName;
	public UILabel JibanName;
	public UILabel JibanContent;
	public UISprite HeroIcon;
	public UISprite HeroIconBg;

	public void init(JSONNode _info, Hero _heroinfo, MainCore _root)
	{
		JibanContent.text = _info["intro"];
		JibanName.text = _info["name"];
		HeroName.text = HeroUtil.getTextColorBgStar(_heroinfo.getColor()) + _heroinfo.getName();
		HeroIcon.spriteName = _heroinfo.getHeadpic();
		HeroIconBg.spriteName = HeroUtil.getIconBgByStar(_heroinfo.getColor());
	}

	public void init(Goods good, Hero _heroinfo, MainCore _root)
	{
		JibanContent.text = good.getIntro();
		JibanName.text = good.getName();
		HeroName.text = HeroUtil.getTextColorBgStar(_heroinfo.getColor()) + _heroinfo.getName();
		HeroIcon.spriteName = _heroinfo.getHeadpic();
		HeroIconBg.spriteName = HeroUtil.getIconBgByStar(_heroinfo.getColor());
	}
}
