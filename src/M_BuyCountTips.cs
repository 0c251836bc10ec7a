/*
 * Confirmation dialog for buying extra attempts. setInfo fills the labels and stores a type mark,
 * and the confirm button dispatches on that mark before closing the dialog. Close and cancel share
 * one handler that only removes the dialog.
 */
using UnityEngine;
using SimpleJSON;

public class M_BuyCountTips : ModelBase {

	public V_BuyCountTips Viewer;

	public C_BuyCountTips Controler;

	private int mark;

	private string data;

	public M_BuyCountTips ()
	{
		
	}
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate( this,"on_close_click", new EventData(this, null)));
		Viewer.CancelBtn.onClick.Add(new EventDelegate( this,"on_close_click", new EventData(this, null)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate( this,"on_ConfirmBtn_click", new EventData(this, null)));
	}
	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_BuyCountTips");
	}
	public void on_ConfirmBtn_click(EventData e)
	{
		// Mark 1 and mark 2 call the duplicate model, and mark 2 also passes the string stored by
		// setData. Mark 3 calls the tower model. Any other mark only closes the dialog.
		if (mark == 1) ((_root.MVCManagerInc.get_model("C_Duplicate")) as M_Duplicate).buyEliteCopyCount ();
		else if (mark == 2) ((_root.MVCManagerInc.get_model("C_Duplicate")) as M_Duplicate).buyActivityCopyCount (data);
		else if (mark == 3) ((_root.MVCManagerInc.get_model("C_TowerElite")) as M_TowerElite).send_to_Php_33_15 ();
		
		_root.MVCManagerInc.del_control("C_BuyCountTips");
	}
	public void setInfo(int mType, string title, string buynum, string freenum, string viplevel)
	{
		mark = mType;
		Viewer.Title.text = title;
		Viewer.BuyNums.text = buynum;
		Viewer.VipLevel.text = viplevel;
		Viewer.FreeNums.text = freenum;
	}
	public void setData(string _data)
	{
		data = _data;
	}
}
