/*
 * Lists advice groups. init binds the close and atlas buttons, subscribes to Php_18_21 and sends
 * an 18-21 request with empty data. The reply adds one AdviceItem copy per entry under the grid,
 * each with its own item controller, then repositions the grid after a short delay.
 */
using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;

public class M_AdviceGroup : ModelBase
{
	public M_AdviceGroup()
	{
	}

	public void init()
	{
		this.Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
		this.Viewer.AtlasBtn.onClick.Add(new EventDelegate(this, "on_atlas_click", new EventData(this, null)));
		EventCenter.instance().asyn_add(this, "Php_18_21");
		this.init_data();
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_18_21");
	}

	public void on_close_click(EventData e)
	{
		// Removes this control, then adds the main scene and people info controls by name.
		this._root.MVCManagerInc.del_control("C_AdviceGroup");
		this._root.MVCManagerInc.add_control("C_MainScene", new C_MainScene());
		this._root.MVCManagerInc.add_control("C_PeopleInfo", new C_PeopleInfo());
	}

	public void on_atlas_click(EventData e)
	{
		this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Atlas"]);
		(this._root.MVCManagerInc.get_model("C_Atlas") as M_Atlas).setComeInType(0);
	}

	private void init_data()
	{
		JSONNode jsonnode = new JSONClass();
		jsonnode["code"] = "18-21";
		jsonnode["data"] = string.Empty;
		this._root.NetProxyInc.send_to_socket_php(jsonnode, true);
	}

	public void Php_18_21(EventData e)
	{
		// Expects advicegrouplist to be an array; an empty array adds no items but still triggers
		// the reposition.
		JSONArray jsonarray = (e.Data as JSONNode)["content"]["advicegrouplist"] as JSONArray;
		int count = jsonarray.Count;
		for (int i = 0; i < count; i++)
		{
			JSONNode jsonnode = jsonarray[i];
			this.setList(jsonnode["member"].Value, jsonnode["desc"].Value, jsonnode["recive"].Value, jsonnode["advice"].Value);
		}
		// The coroutine is started by name, so resetPosition must keep that name.
		base.StartCoroutine("resetPosition");
	}

	private IEnumerator resetPosition()
	{
		// Waits 0.1 seconds so the newly parented items are present before the grid lays them out
		// and the scroll view resets.
		yield return new WaitForSeconds(0.1f);
		this.Viewer.Grid.Reposition();
		this.Viewer.ScrollView.ResetPosition();
		yield break;
	}

	private void setList(string member, string desc, string recive, string advice)
	{
		Transform transform = UnityEngine.Object.Instantiate(this.Viewer.AdviceItem) as Transform;
		transform.parent = this.Viewer.Grid.transform;
		transform.localScale = Vector3.one;
		C_AdviceGroupItem c_AdviceGroupItem = new C_AdviceGroupItem();
		// The item's model object goes under this model's transform, while its view stays in the
		// grid.
		c_AdviceGroupItem.Build(transform.gameObject, base.transform);
		c_AdviceGroupItem.Modeler.setInfo(member, desc, recive, advice);
	}

	public V_AdviceGroup Viewer;

	public C_AdviceGroup Controler;
}
