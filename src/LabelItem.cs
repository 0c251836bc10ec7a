/*
 * One expandable announcement entry. SetInfo fills the title and body from a JSON notice, records
 * its index and owning model, and hooks the title button. A click walks the owner's controlList,
 * collapsing every other entry and toggling this one, so at most one stays open.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Label item.
/// </summary>
public class LabelItem : MonoBehaviour {
	public UILabel Title;
	public UILabel ContentText;
	public UIScrollView ScrollView;
	public MVCEventTrigger TitleBgBtn;
	public TweenScale newobj;
	public int m_index;
	private M_Announce _M_Announce;
	public bool isShow = false;

	private void init() {
		TitleBgBtn.onClick.Add (new EventDelegate (this, "on_TitleBgBtn_click", new EventData (this, null)));
	}

	/// <summary>
	/// 设置信息
	/// </summary>
	/// <param name="info">Info.</param>
	public int SetInfo(JSONNode info,int mIndex,M_Announce _parent ) {
		init ();
		_M_Announce = _parent;
		m_index = mIndex;
		//修改显示内容
		Title.text = (string)info ["title"];
		ContentText.text = (string)info ["content"];
		int advance;
		int width = ContentText.height;
		// The returned advance is a fixed 350, whatever the content height.
		advance = 350;
		return advance;
	}

	/// <summary>
	/// 点击事件
	/// </summary>
	public void on_TitleBgBtn_click() {
		foreach (LabelItem item in _M_Announce.controlList) {
			if (item.m_index != m_index) {
				item.newobj.PlayReverse();
				item.isShow = false;
			} else {
				//以前是播放，按钮调转
				if (isShow) {
					newobj.PlayReverse();
					isShow = false;
				} else {
					newobj.PlayForward();
					isShow = true;
					resetPosition();
				}
			}
		}
	}

	public void resetPosition() {
		ScrollView.ResetPosition();
	}

	public void Destroy() {
		Destroy(gameObject);
	}
}
