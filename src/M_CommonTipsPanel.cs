/*
 * Generic message panel whose behaviour depends on a PanelType. setState stores the type and
 * reshapes the buttons, setTips sets the message, and setUrl stores the link used for upgrades.
 * Confirm first clears the loading queue. It then opens the URL, closes the panel, or closes the
 * panel and switches the state machine to a reconnect or main-server state, depending on the type,
 * and finally closes the guide. Cancel acts only for Upgrade, where it quits the application.
 */
using UnityEngine;

public class M_CommonTipsPanel : ModelBase {
	public V_CommonTipsPanel Viewer;
	public C_CommonTipsPanel Controler;

	private PanelType paneltype;

	private string url;

	public enum PanelType
	{
		Upgrade,
		Maintain,
		Offine,
		LoginError,
	}
	public M_CommonTipsPanel (){

	}
	public void init(){
		Viewer.ConfirmBtn.onClick.Add( new EventDelegate(this,"on_ConfirmBtn_Click", new EventData(this, null)));
		Viewer.CancelBtn.onClick.Add( new EventDelegate(this,"on_CancelBtn_Click", new EventData(this, null)));
	}
	/// <summary>
	/// Call this only after the view is linked, because setBtnLabel writes to the view's button
	/// parts directly.
	/// </summary>
	public void setState(PanelType type){
		paneltype = type;
		setBtnLabel ();
	}
	public void setTips(string tips){
		Viewer.Tips.text = tips;
	}
	public void setUrl(string _url){
		url = _url;
	}
	public void on_ConfirmBtn_Click(EventData e){
		SceneConfig.instance().cleanLoadingQueue ();
		switch (paneltype) {
		case PanelType.Upgrade:
			Application.OpenURL (url);
			break;
		case PanelType.Maintain:
			_root.MVCManagerInc.del_control("C_CommonTipsPanel");
			break;
		case PanelType.Offine:
			_root.MVCManagerInc.del_control("C_CommonTipsPanel");
			_root.SM.change(typeof(StateAreaSocketConnect));
			break;
		case PanelType.LoginError:
			_root.MVCManagerInc.del_control("C_CommonTipsPanel");
			_root.SM.change(typeof(StateMainServerStep1));
			break;
		}
		SceneConfig.instance().closeGuide();
	}
	public void on_CancelBtn_Click(EventData e){
		if (paneltype == PanelType.Upgrade) {
			Application.Quit ();
		}
	}
	private void setBtnLabel(){
		// Every type except Upgrade hides the cancel button and moves the confirm sprite to y =
		// -90. Offine also sets the sprite width to 150 and uses a different label code.
		switch (paneltype) {
		case PanelType.Upgrade:
			Viewer.ButtonLabel.text = _root.getLanguageByCode(10331);
			break;
		case PanelType.Maintain:
			Viewer.ButtonLabel.text = _root.getLanguageByCode(10331);
			Viewer.ButtonSprite.transform.localPosition = new Vector3(0,-90,0);
			Viewer.CancelBtn.gameObject.SetActive(false);
			break;
		case PanelType.Offine:
			Viewer.ButtonLabel.text = _root.getLanguageByCode(10485);
			Viewer.ButtonSprite.width = 150;
			Viewer.ButtonSprite.transform.localPosition = new Vector3(0,-90,0);
			Viewer.CancelBtn.gameObject.SetActive(false);
			break;
		case PanelType.LoginError:
			Viewer.ButtonLabel.text = _root.getLanguageByCode(10331);
			Viewer.ButtonSprite.transform.localPosition = new Vector3(0,-90,0);
			Viewer.CancelBtn.gameObject.SetActive(false);
			break;
		}
	}
}
