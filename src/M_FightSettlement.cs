/*
 * Drives the post-fight settlement panel. setInfo builds one row per reward string, adds each
 * row's experience to a running level and experience taken from the user info, and starts a
 * repeating timer. Each tick of playScrollAnima slides the table one row further until every row
 * has been shown, then reveals the confirm button. Confirming runs onConfirmClick and removes the
 * C_FightSettlement controller. init must run first so that index starts at 1.
 */
using UnityEngine;

public class M_FightSettlement : ModelBase
{
	public V_FightSettlement Viewer;
	public C_FightSettlement Controler;
	public delegate void OnConfirmClick();
	public OnConfirmClick onConfirmClick;                
	private int index;
	private int lenCount;
	
	private Vector3 startPos = Vector3.zero;
	private Vector3 targetPos = Vector3.zero;
	
	public void init()
	{
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_click", new EventData(this, null))); 
		index = 1;
	}
	
	public void setInfo(SimpleJSON.JSONArray rewardArr, string pointname)
	{
		string[] names = new string[]
		{
				_root.getLanguageByCode(10126),
				_root.getLanguageByCode(10127),
				_root.getLanguageByCode(10128),
				_root.getLanguageByCode(10129),
				_root.getLanguageByCode(10130),
				_root.getLanguageByCode(10131),
				_root.getLanguageByCode(10132),
				_root.getLanguageByCode(10133),
				_root.getLanguageByCode(10134),
				_root.getLanguageByCode(10135)};
		
		SimpleJSON.JSONNode userinfo = _root.UserInfo;
		int level = userinfo["level"].AsInt;
		int exp = userinfo["exp"].AsInt;
		int maxExp = userinfo["maxexp"].AsInt;

		// rewardArr must hold at most ten entries, since each row takes its label from names at
		// the same index.
		lenCount = rewardArr.Count;
		int progress;
		
		bool isLevelUp;
		string rewardstr;

		Transform table = Viewer.Table.transform;

		for (int i = 0; i < lenCount; i++)
		{
			isLevelUp = false;
			rewardstr = rewardArr[i];

			Transform item = Instantiate(Viewer.FightSettlementItem) as Transform;
			item.parent = table;
			item.localPosition = Vector3.zero;
			item.localScale = Vector3.one;

			C_FightSettlementItem Controler = new C_FightSettlementItem();
			Controler.Build(item.gameObject, this.transform);
			
			exp += Controler.Modeler.setRewardInfo(rewardstr);

			// A row can raise at most one level: the surplus carries over, and maxExp becomes the
			// value looked up for the next level.
			if (exp >= maxExp)
			{
				isLevelUp = true;
				
				exp = exp - maxExp;
				level = level + 1;         
				maxExp = M_PeopleInfo.getLevelData(2, level + 1);
			}

			// Bar width is the fill ratio scaled to 188 and capped there; exp 50 of maxExp 200
			// gives 47.
			progress = (int)(Mathf.Min((float)exp / (float)maxExp, 1) * 188);
			
			Controler.Modeler.setLevelProgress(names[i], level, progress, isLevelUp);
		}

		InvokeRepeating("playScrollAnima", Viewer.AnimaStartPlayTime, Viewer.AnimaIntervalTime);
	}

	private void playScrollAnima()
	{
		if (index >= lenCount)
		{
			CancelInvoke("playScrollAnima");
			Viewer.ConfirmBtn.gameObject.SetActive(true);
			Viewer.BgClick.SetActive(false);
			Viewer.FightObj.SetActive(false);
		}
		else
		{
			Viewer.TablePosAnima.ResetToBeginning();
			Viewer.TablePosAnima.from = startPos;
			// Each step moves the table up 530 units from the last target, so with three rows the
			// ticks go to 530, then 1060, then finish.
			targetPos.y = index * 530;
			Viewer.TablePosAnima.to = targetPos;
			Viewer.TablePosAnima.PlayForward();

			startPos = targetPos;
		}
		
		index++;
	}
	
	public void on_ConfirmBtn_click(EventData e)
	{
		if (onConfirmClick != null)
		{
			onConfirmClick();
		}
		
		_root.MVCManagerInc.del_control("C_FightSettlement");
	}
}
