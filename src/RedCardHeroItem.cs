/*
 * Shows a hero's name and portrait; the portrait texture is loaded under the RedCardHeroItem key,
 * which destroyItem releases before destroying the object.
 */
using UnityEngine;

public class RedCardHeroItem : MonoBehaviour {
    public UILabel HeroName;
	public UITexture HeroPic;

	public void setInfo(Hero hero){
		HeroName.text = HeroUtil.getTextColorBgStar(hero.getColor()) + hero.getName();
		HeroPic.mainTexture = SceneConfig.instance().LoadTexture ("DialogHead/" + hero.getQuanjiangpic2(), "RedCardHeroItem");
		HeroPic.MakePixelPerfect ();
		HeroPic.transform.localScale = new Vector3 (0.8f, 0.8f, 1);
	}

	public void destroyItem(){
		SceneConfig.instance().ReleaseTexture ("RedCardHeroItem");
		Destroy (gameObject);
	}
}
