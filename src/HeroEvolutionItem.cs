/*
 * Fills one evolution step: heroInfo[0] is the required level as a numeric string and heroInfo[1]
 * the hero id; the icon is dimmed to alpha 80/255 when that level exceeds HeroLv.
 */
using System;
using UnityEngine;

public class HeroEvolutionItem: MonoBehaviour
{
	public UILabel StrengthLv;
	public UITexture HeroIcon;
	public GameObject ArrowsObj;

	public void setInfo(string[] heroInfo, int HeroLv)
	{
		string key1 = heroInfo[1];
		Hero hero = HeroUtil.loadHeroInfoById(key1);
		StrengthLv.text = "+" + heroInfo[0];
		HeroIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/"+hero.getQuanjiangpic2(),"HeroEvolution");
		ArrowsObj.SetActive(hero.isHasNextEvolution()? true:false);
		if(Convert.ToInt32(heroInfo[0])>HeroLv)
		{
			HeroIcon.color = new Color(1,1,1,80f/255);
		}

	}

}
