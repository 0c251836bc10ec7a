using UnityEngine;
using System;

/// <summary>
/// Guild text input: notice (types 1 and 2) and the password prompts (3 disband, 4 change,
/// 5 transfer). Confirm hands the first field's text to the confirm action that its caller set.
/// </summary>
public class M_GuildInput : ModelBase
{
	public V_GuildInput Viewer;
	public C_GuildInput Controler;
	public Action<string> confirm;
	private int type;

	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.CancelBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_confirm_click", new EventData(this)));
	}

	public void setInfo(string _text, int _type)
	{
		type = _type;
		Viewer.Input[0].value = _text;
	}

	public void on_confirm_click()
	{
		string text = Viewer.Input[0].value;
		if(confirm != null)
		{
			confirm(text);
		}
		on_close_click();
	}

	public void on_close_click()
	{
		_root.MVCManagerInc.del_control(Controler.name);
	}

	public void Destroy()
	{
		confirm = null;
	}
}
