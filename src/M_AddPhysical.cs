/*
 * Sends a 38-16 request with type 1 as soon as init runs, and shows EatingBtn and Chicken only
 * when the reply's status is the string true. A click sends the same code with type 2 and shows
 * tip 10043 at once, without waiting for a reply.
 */
using SimpleJSON;

public class M_AddPhysical : ModelBase
{
	public M_AddPhysical()
	{
	}

	public void init()
	{
		EventCenter.instance().asyn_add(this, "Php_38_16");
		this.Viewer.EatingBtn.onClick.Add(new EventDelegate(this, "eating", new EventData(this, null)));
		this.sendMessage();
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_38_16");
	}

	private void sendMessage()
	{
		JSONNode jsonnode = new JSONClass();
		jsonnode["code"] = "38-16";
		jsonnode["data"]["type"] = "1";
		this._root.NetProxyInc.send_to_socket_php(jsonnode, true);
	}

	private void Php_38_16(EventData e)
	{
		JSONNode jsonnode = new JSONClass();
		jsonnode = (e.Data as JSONClass);
		string text = jsonnode["content"]["status"];
		JSONNode purseNode = jsonnode["content"]["purse"];
		// The purse is refreshed on every reply, before the status is checked, whatever the status
		// turns out to be.
		this._root.RefreshPurse(purseNode, false);
		// Only the exact text true shows the button and chicken. Any other value, including a
		// missing status, hides both.
		if (text == "true")
		{
			this.Viewer.EatingBtn.gameObject.SetActive(true);
			this.Viewer.Chicken.SetActive(true);
		}
		else
		{
			this.Viewer.EatingBtn.gameObject.SetActive(false);
			this.Viewer.Chicken.SetActive(false);
		}
	}

	private void eating()
	{
		JSONNode jsonnode = new JSONClass();
		jsonnode["code"] = "38-16";
		jsonnode["data"]["type"] = "2";
		this._root.NetProxyInc.send_to_socket_php(jsonnode, true);
		SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10043));
	}

	public C_AddPhysical Controler;

	public V_AddPhysical Viewer;
}
