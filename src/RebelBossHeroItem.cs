/*
 * Shows one rebel boss in a list: its icon, name and level coloured by difficulty, the finder's
 * name, and a life bar scaled to the remaining HP. Its attack button opens C_RebelBoss_Boss with
 * the boss and its list index.
 */
using UnityEngine;
using SimpleJSON;

public class RebelBossHeroItem : MonoBehaviour {
	
	public UILabel BossName;
	
	public UITexture BossIcon;
	
	public UISprite BossLifePic;
	
	public UILabel FoundByName;
	
	public UILabel BossLevel;
	
	public MVCEventTrigger AtkBossBtn;
	
	public GameObject BossEscape;
	
	public GameObject BossDeath;
	
	private MainCore _root;
	
	private BossInfo m_bossInfo;
	
	private int m_index;
	
	private void init()
	{
		AtkBossBtn.onClick.Add(new EventDelegate(this, "on_AtkBossBtn_click", new EventData(this, null)));
		
		_root = SceneConfig.instance()._root;
	}
	
	public void setInfo(BossInfo bossInfo, int index)
	{
		init();
		
		m_bossInfo = bossInfo;
		m_index = index;
		
		BossIcon.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + bossInfo.textureName , "BossIcon");
		BossIcon.MakePixelPerfect();
		
		int diff = bossInfo.difficulty;
		// The colour index is difficulty plus 3, so difficulty 1 uses the colour for 4 stars.
		BossName.text = _root.getTextColorByStars(diff + 3) + StringUtil.getRebelBossDiffLv(diff) + bossInfo.name;
		
		FoundByName.text = HeroUtil.getUserNameColor(bossInfo.gender) + bossInfo.foundByName;
		BossLevel.text = _root.getTextColorByStars(diff + 3) + bossInfo.level;
		
		int picWidth = BossLifePic.width;
		// The bar width is remainHp/totalHp of the current width. For example, 50 of 200 HP on a
		// 160-wide bar gives 40. At 38 or less the sprite is switched to Simple.
		int remainWidth = (int)((float)m_bossInfo.remainHp/(float)m_bossInfo.totalHp * picWidth);
		if(remainWidth <= 38)
		{
			BossLifePic.type = UIBasicSprite.Type.Simple;
		}
		BossLifePic.width = remainWidth;
	}
	
	public void on_AtkBossBtn_click()
	{
		C_RebelBoss_Boss controler = new C_RebelBoss_Boss();
		_root.MVCManagerInc.add_control("C_RebelBoss_Boss",controler);
		controler.Modeler.setInfo(m_bossInfo, m_index);
	}
}
