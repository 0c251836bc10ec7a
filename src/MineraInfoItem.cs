/*
 * *新建类，用来管理矿点信息
 * */
using UnityEngine;
using SimpleJSON;

/*
 * remainnums  剩余抢夺次数
 * time			剩余时间
 * profit		预计年产量
 * input		预计收益
*/
public class MineraInfoItem : MonoBehaviour {
	/// <summary>
	/// Labels for the name, remaining grab count, yield, time and income, plus the take-off button,
	/// serialized so they can be assigned in the Inspector.
	/// </summary>
	public UISprite MainIcon;
	public UILabel Name;
	public UILabel RemainCount;
	public UILabel Yield;
	public UILabel Time;
	public UILabel InCome;
	public MVCEventTrigger TakeOffBtn;



	/// <summary>
	/// Binds TakeOffBtn clicks to on_TakeOffBtn_click by method name, passing this object as event
	/// data.
	/// </summary>
	private void init(){
		TakeOffBtn.onClick.Add(new EventDelegate(this, "on_TakeOffBtn_click",new EventData(this)));
	}

	public void setInfo(JSONNode jsonData){
		init();
	}

	private void on_TakeOffBtn_click(){
	}
}
