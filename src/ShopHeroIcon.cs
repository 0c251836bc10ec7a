/*
 * Holds one hero icon's widgets and opens the hero info window for heroId when its button is
 * clicked.
 */
using UnityEngine;


public class ShopHeroIcon : MonoBehaviour {
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Name;
	public MVCEventTrigger IconBtn;
	public UISprite Tag;

    public SpriteRenderer HeadTexture;
    public UITexture BackGoundTexture;
    public UIGrid Grid;

	public string heroId;

	/// <summary>
	/// Each call adds another handler, so call it once per created icon; nothing is bound when
	/// IconBtn is null.
	/// </summary>
	public void addEventLisener() {
		if(IconBtn != null) {
			IconBtn.onClick.Add(new EventDelegate(this, "IconClick", new EventData(this, null)));
		}
	}

	private void IconClick(EventData e) {
		MainCore core = SceneConfig.instance()._root;
        C_HeroInfo controlerNew = new C_HeroInfo();
        core.MVCManagerInc.add_control("C_HeroInfo", controlerNew);
		Hero hero = core.heroService.LoadSampleById (heroId);
		controlerNew.Modeler.SetInfo (hero, 3);
    }
}
