/*
 * Self-contained confirm dialog. Awake hooks the three buttons, init sets the title and content,
 * and setType can hide buttons. Close and cancel destroy the dialog's object. Confirm first runs
 * the optional callback and then destroys it.
 */
using UnityEngine;

public class TipPanel : MonoBehaviour {

	public MVCEventTrigger CloseBtn;

	public MVCEventTrigger CancelBtn;

	public MVCEventTrigger ConfirmBtn;

	public UIButton onConfirm;
	
	public UILabel Title;

	public UILabel Content;
	
	public ConfirmCallBack confirm;

	public Transform zuanshi;

	public delegate void ConfirmCallBack();

	void Awake () {
		CloseBtn.onClick.Add(new EventDelegate( this, "on_Close_Click", new EventData(this, null)));
		CancelBtn.onClick.Add (new EventDelegate (this, "on_Close_Click", new EventData(this, null)));
		ConfirmBtn.onClick.Add (new EventDelegate (this, "on_confirm_Click", new EventData(this, null)));
	}
	public void init(string title, string content){
		Title.text = title;
		Content.text = content;
	}
	public void on_Close_Click(EventData e){
		Destroy(gameObject);
	}
	public void on_confirm_Click(EventData e)
	{
		if (confirm != null)
			confirm ();
		Destroy (gameObject);
	}
	public void setType(int type = -1)
	{
		// A value of -1 or any unknown type leaves the layout unchanged. Type 1 hides cancel, type
		// 2 also hides close, and both move confirm to y = -109.
		if (type == -1)
			return;
		if (type == 1) 
		{
			CancelBtn.gameObject.SetActive(false);
			ConfirmBtn.transform.localPosition = new Vector3(0,-109,0);
		} 
		else if (type == 2) 
		{
			CancelBtn.gameObject.SetActive(false);
			CloseBtn.gameObject.SetActive(false);
			ConfirmBtn.transform.localPosition = new Vector3(0,-109,0);
		}
	}

}
