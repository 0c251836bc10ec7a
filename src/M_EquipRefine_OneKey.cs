/*
 * Picks how many refine levels to add to one equipment in one step and shows the stones that
 * costs. setInfo stores the goods, the level table, and the owned count and exp per stone kind,
 * then shows the cost of the current step. The plus and minus buttons change the step by 1 or 5,
 * within the level cap and only while owned stones cover it. Confirm passes the step to the
 * equipment strength model and calls the callback if one was set, then closes.
 */
using UnityEngine;

public class M_EquipRefine_OneKey : ModelBase 
{
	public C_EquipRefine_OneKey Controler;
	public V_EquipRefine_OneKey Viewer;

	/// <summary>
	/// Set by the opener; when it is null, confirm only closes the panel.
	/// </summary>
	public OnConfirmClick onConfirmClick = null;

	private int m_curRefineLv;

	/// <summary>
	/// Owned count and exp per stone for four kinds, used in order 0 to 3; both arrays need four
	/// entries.
	/// </summary>
	private int[] m_ownRS;
	private int[] m_expRS;

	private int m_needLv = 1;

	private int m_maxLv;

	private SimpleJSON.JSONNode m_levelUpData;

	private Goods m_good;

	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_click", new EventData(this, null)));
		Viewer.PropDecBtn.onClick.Add(new EventDelegate(this, "on_PropNumChange_click", new EventData(this, null, -1)));
		Viewer.PropDecFiveBtn.onClick.Add(new EventDelegate(this, "on_PropNumChange_click", new EventData(this, null, -5)));
		Viewer.PropAddBtn.onClick.Add(new EventDelegate(this, "on_PropNumChange_click", new EventData(this, null, 1)));
		Viewer.PropAddFiveBtn.onClick.Add(new EventDelegate(this, "on_PropNumChange_click", new EventData(this, null, 5)));
	}

	public void Destroy()
	{
	}

	// 设置信息，装备，装备等级表，拥有材料数，精炼材料对应经验表
	public void setInfo(Goods equip, SimpleJSON.JSONNode levelupData, int[] ownRS, int[] expRS)
	{
		m_good = equip;
		m_ownRS = ownRS;
		m_expRS = expRS;
		m_levelUpData = levelupData;

		string reward = "3|" + equip.getItemId() + "|1";
		C_CommonIcon comIcon = new C_CommonIcon();
		comIcon.Build(Viewer.CommonIconTrsf.gameObject, transform);
		comIcon.Modeler.setRewardInfo(reward);
		comIcon.Modeler.setIconBg2();
		comIcon.Modeler.setNameColor();

		m_curRefineLv = equip.getForwardlevel();
		Viewer.CurRefineLv.text = m_curRefineLv.ToString();
		m_maxLv = levelupData["maxlevel"].AsInt;
		calcNeedCostRS(m_needLv);
	}

	// 计算需要的经验以及精炼材料，设置UI显示
	private void calcNeedCostRS(int needLv)
	{
		Viewer.SelectRefineLv.text = needLv.ToString();
		int curNeedLv = m_curRefineLv + needLv;
		Viewer.NextRefineLv.text = curNeedLv.ToString();

		int needExp = 0;
		for(int i=1; i<=needLv; ++i)
		{
			// Sums the level-table entries for levels cur+1 through cur+needLv, then subtracts the
			// exp already held.
			needExp += m_levelUpData["lv" + (m_curRefineLv + i)].AsInt;
		}
		needExp -= m_good.getForwardExp();

		int totalExp;
		int curNeed;
		bool isEnough = false;
		for(int i=0; i<4; ++i)
		{
			if(!isEnough)
			{
				totalExp = m_ownRS[i] * m_expRS[i];
				if(needExp > totalExp)
				{
					needExp -= totalExp;
					curNeed = m_ownRS[i];
				}
				else
				{
					// Stones are spent in order. For example, a need of 250 with own {2,3} and exp
					// {100,50} uses both of kind 0 (200 exp), then ceil(50/50) = 1 of kind 1, and
					// 0 of the rest.
					curNeed = Mathf.CeilToInt((float)needExp / m_expRS[i]);
					isEnough = true;
				}
			}
			else
			{
				curNeed = 0;
			}
			Viewer.CostRefineStones[i].text = curNeed + " / " + m_ownRS[i];
		}
	}

	// 判断是否足够升级
	private bool checkIsEnougth(int needLv)
	{
		int needExp = 0;
		for(int i=1; i<=needLv; ++i)
		{
			needExp += m_levelUpData["lv" + (m_curRefineLv + i)].AsInt;
		}
		needExp -= m_good.getForwardExp();

		int totalExp;
		int zeroCount = 0;
		for(int i=0; i<4; ++i)
		{
			totalExp = m_ownRS[i] * m_expRS[i];
			if(needExp > totalExp)
			{
				needExp -= totalExp;
				zeroCount++;
			}
			else
			{
				return true;
			}
		}

		if(zeroCount == 4)
		{
			return false;
		}

		return false;
	}

	private void on_CloseBtn_click()
	{
		_root.MVCManagerInc.del_control (Constant.ModelName.C_EquipRefine_OneKey);
	}

	private void on_ConfirmBtn_click()
	{
		if(onConfirmClick != null)
		{
			(_root.MVCManagerInc.get_model(Constant.ModelName.C_EquipStrength) as M_EquipStrength).setRefineNeedLv(m_needLv);
			onConfirmClick();
		}
		on_CloseBtn_click();
	}

	private void on_PropNumChange_click(EventData e)
	{
		int needLv = (int)e.Data;

		if(m_needLv == 1 && needLv < 0)
		{
			return;
		}

		if(m_needLv + m_curRefineLv == m_maxLv && needLv > 0)
		{
			StringUtil.showSystemTip(11105);
			return;
		}

		int oldNeedLv = m_needLv;
		m_needLv += needLv;
		if(m_needLv < 1)
		{
			m_needLv = 1;
		}

		if(m_needLv + m_curRefineLv > m_maxLv)
		{
			// Clamps the step to the cap: at level 8 of 10, a step of 1 plus 5 becomes 2.
			m_needLv = m_maxLv - m_curRefineLv;
		}

		// If stones do not cover the new amount, m_needLv goes back to the old amount, matching the
		// costs shown.
		if(!checkIsEnougth(m_needLv))
		{
			m_needLv = oldNeedLv;
			StringUtil.showSystemTip(11104);
			return;
		}

		calcNeedCostRS(m_needLv);
	}

	public delegate void OnConfirmClick();
}
