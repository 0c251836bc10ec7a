/*
 * Fills a preview list with one C_SignInItem row per turntable entry, then lays out the grid and
 * resets the scroll. Closing deletes the C_TurntablePreview control.
 */
using UnityEngine;
using SimpleJSON;

public class M_TurntablePreview : ModelBase {
	
	public V_TurntablePreview Viewer;
	public C_TurntablePreview Controler;
	
	public void init() {
		
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click"));
	}
	
	public void on_close_click( EventData e ) {
		
		_root.MVCManagerInc.del_control ("C_TurntablePreview");
	}
	
	public void setInfo (JSONArray listData) {
	
		int listNum = listData.Count;
		Transform parent = Viewer.Grid.transform;
		// Rows are appended without clearing earlier ones, so calling setInfo twice doubles the
		// list. Mode 4 is passed to every row.
		for (int i = 0; i < listNum; ++i) {
			JSONNode info = listData[i];

			Transform tempMc = Instantiate (Viewer.LevelRewardItem) as Transform;
			tempMc.name = "item" + i;
			tempMc.parent = parent;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;
			
			C_SignInItem controler = new C_SignInItem();
			controler.Build(tempMc.gameObject, transform);
			controler.Modeler.setInfo(info, 4);
		}
		Viewer.Grid.Reposition ();
		Viewer.ScrollView.ResetPosition ();
	}
}
