/*
 * Shows a reward box listing reward icons, with buttons that depend on claim state. The controller
 * creates the model under a parent and adopts an existing viewer; init then hooks the buttons.
 * Close, background and confirm all remove the "C_ShowBoxReward" control, while gain runs the
 * caller's OnConfirmClick. setInfo fills the grid with one common icon per reward, and
 * setPanelBtnState picks which button or marker shows.
 */
using UnityEngine;

using SimpleJSON;

public class C_ShowBoxReward : ControlBase
{	
	public M_ShowBoxReward Modeler;
	public V_ShowBoxReward Viewer;
	
	public void Build(GameObject _viewer, Transform _parent)
	{
		name							= "ShowBoxReward";
		GameObject _model				= BuildModel( typeof(M_ShowBoxReward) );
		_model.transform.parent			= _parent;
		Modeler							= ModelerGameObj.GetComponent(typeof( M_ShowBoxReward )) as M_ShowBoxReward;
		Modeler.Controler				= this;
		ViewerGameObj					= _viewer;
		Viewer							= ViewerGameObj.GetComponent(typeof( V_ShowBoxReward )) as V_ShowBoxReward;
		Modeler.Viewer					= Viewer;
		Modeler.init();
	}
	
	public override void Destroy()
	{
		Modeler.Destroy();
		base.Destroy();
	}
}

public class M_ShowBoxReward : ModelBase
{
	public C_ShowBoxReward Controler;
	public V_ShowBoxReward Viewer;
	
	public delegate void OnConfirmDelegate();
	/// <summary>
	/// Set by the caller before the gain button is clicked; while it is null a gain click leaves
	/// the window open.
	/// </summary>
	public OnConfirmDelegate OnConfirmClick;
	
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
		Viewer.BgBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
		
		Viewer.GainRewardBtn.onClick.Add(new EventDelegate(this,"on_GainRewardBtn_click",new EventData(this,null)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
	}
	
	public void Destroy()
	{
		
	}
	
	public void setTitleAndDesc(string title,string desc)
	{
		Viewer.Title.text=title;
		Viewer.Desc.text=desc;
	}
	
	public void setInfo(string reward,int iconBgWidth=98)
	{		
		// Each comma-separated piece is passed whole to setRewardInfo, so each needs at least a
		// type and an id separated by '|'.
		string[] _vec = reward.Split(',');
		for (int i=0,_max=_vec.Length; i<_max; ++i)
		{
			// The template is cloned, put under the grid, and given zero local position and unit
			// scale so the grid lays it out.
			Transform _item=Instantiate(Viewer.CommonItem) as Transform;
			_item.name = "icon";
			_item.parent = Viewer.Grid.transform;
			_item.localPosition = Vector3.zero;
			_item.localScale = Vector3.one;
			C_CommonIcon _commonIcon = new C_CommonIcon();
			// The icon's model object goes under this object, while its viewer stays in the grid.
			_commonIcon.Build(_item.gameObject,transform);
			_commonIcon.Modeler.setRewardInfo(_vec[i]);
		}
		// The grid is repositioned once after all items are added, then the scroll view is reset
		// to its start.
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}
	
	/// <summary>
	/// 0 shows only confirm, 1 only gain, and any other value hides both buttons and shows the
	/// already-claimed picture.
	/// </summary>
	public void setPanelBtnState(int type)
	{
		switch(type)
		{
			case 0:
				Viewer.ConfirmBtn.gameObject.SetActive(true);
				Viewer.GainRewardBtn.gameObject.SetActive(false);
				Viewer.HasGetRewardPic.SetActive(false);
				break;
			
			case 1:
				Viewer.ConfirmBtn.gameObject.SetActive(false);
				Viewer.GainRewardBtn.gameObject.SetActive(true);
				Viewer.HasGetRewardPic.SetActive(false);
				break;
			
			default:
				Viewer.ConfirmBtn.gameObject.SetActive(false);
				Viewer.GainRewardBtn.gameObject.SetActive(false);
				Viewer.HasGetRewardPic.SetActive(true);
				break;
		}
		
	}
		
	private void on_CloseBtn_click()
	{
		_root.MVCManagerInc.del_control( "C_ShowBoxReward" ); 	
	}
	
	private void on_GainRewardBtn_click()
	{
		// Without a callback the window stays open, but "checkNextNode" is sent in either case.
		if(OnConfirmClick!=null)
		{
			OnConfirmClick();
			_root.MVCManagerInc.del_control( "C_ShowBoxReward" );
		}
		EventCenter.instance().asyn_send(this,"checkNextNode");
	}
}

public class V_ShowBoxReward : MonoBehaviour
{
	public UILabel Title;
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger BgBtn;
	public UILabel Desc;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform CommonItem;
	public MVCEventTrigger GainRewardBtn;
	public Transform SignRewardPanel;
	public MVCEventTrigger ConfirmBtn;
	public GameObject HasGetRewardPic;
}
