/*
 * Controls one boss treasure box on the chapter map. setBoxInfo runs init, stores the point id,
 * boxtime and passtime, and showBox picks a state from them. Clicking the closed box opens a
 * C_ShowBoxReward panel with the reward data and the state. When the box is openable, confirming
 * marks it opened, tells C_CopyPoint the box index and sends a "17-16" request with the point id.
 */
using UnityEngine;
public class PointBossBox : MonoBehaviour
{
		public MVCEventTrigger BoxCloseBtn;
		public GameObject BoxOpenObj;
		
		public Transform SignInRewardPanel;
		public Transform ShowBoxRewardPaenl;
		public GameObject ParticleEffect;
		
		private string m_RewardData;
		private MainCore _root;
		public string user_point_id;
		private int boxtime;
		private int passtime;
		public bool isCanOpenBox;
		private int index;
		private int boxType;   

		private void init()
		{
				BoxCloseBtn.onClick.Add(new EventDelegate(this,"on_BoxCloseBtn_click", new EventData(this, null)));
				_root = SceneConfig.instance()._root;
		}
		
		public void destroy()
		{
				Destroy(gameObject);
		}

		public void setBoxInfo(SimpleJSON.JSONNode jsonData, int index)
		{
			init();
			this.index = index;
			
			string bossbox = jsonData["bossbox"].Value;
			string user_point_id = jsonData["boxtime"].Value;

			this.user_point_id = jsonData["id"].Value;
			this.boxtime = jsonData["boxtime"].AsInt;
			this.passtime = jsonData["passtime"].AsInt;
			m_RewardData = bossbox;
			
			showBox();
		}
		
		public void showBox()
		{
				// Both boxtime and passtime at 0 gives type 0, closed and not openable. passtime
				// above 0 with boxtime 0 gives type 1, openable with the particle effect. Both
				// above 0 gives type 2, already opened. Other combinations leave the objects
				// unchanged.
				if (this.boxtime == 0 && this.passtime == 0)
				{
						boxType = 0;
						BoxCloseBtn.gameObject.SetActive(true);
						ParticleEffect.SetActive(false);
						isCanOpenBox = false;
				}
				else if (this.boxtime == 0 && this.passtime > 0)   
				{ 
						boxType = 1;
						BoxCloseBtn.gameObject.SetActive(true);
						ParticleEffect.SetActive(true);
						isCanOpenBox = true;
				}
				else if (this.boxtime > 0 && this.passtime > 0)  
				{
						boxType = 2;
						BoxOpenObj.SetActive(true);
						BoxCloseBtn.gameObject.SetActive(false);
						isCanOpenBox = false;
				}
		}
		
		public void setBossBoxOpen()
		{
				BoxOpenObj.SetActive(true);
				BoxCloseBtn.gameObject.SetActive(false);
				isCanOpenBox = false;
		}
		
		private void onGainRewardConfirm()
		{
				if (isCanOpenBox)
				{
						BoxOpenObj.SetActive(true);
						BoxCloseBtn.gameObject.SetActive(false);
						
						isCanOpenBox = false;
						sent_to_Php_17_16();
						// The point id is also stored in UserInfo under Copy_Boss_Box_Id before
						// the reward panel is removed.
						_root.UserInfo["Copy_Boss_Box_Id"] = user_point_id;
						_root.MVCManagerInc.del_control("C_ShowBoxReward");
				}
				else
				{
						SceneConfig.instance().show_systemTips(_root.getLanguageByCode(3806));
						_root.MVCManagerInc.del_control("C_ShowBoxReward");
				}
		}
		
		private void sent_to_Php_17_16()
		{
				_root.MVCManagerInc.send("C_CopyPoint", "setBossBoxIndex", index);

				SimpleJSON.JSONNode sendData = new SimpleJSON.JSONClass();
				
				sendData["code"] = "17-16";
				sendData["data"] = new SimpleJSON.JSONClass();
				sendData["data"]["user_point_id"] = this.user_point_id;
				_root.NetProxyInc.send_to_socket_php(sendData, true);
		}
		
		//宝箱点击事件
		private void on_BoxCloseBtn_click()
		{
				Transform CaIPage_16_17_view = GameObject.Instantiate(ShowBoxRewardPaenl) as Transform;
				// The panel is placed under the box's grandparent rather than under the box, while
				// Build still receives this box's transform.
				CaIPage_16_17_view.parent = transform.parent.parent;
				CaIPage_16_17_view.localPosition = Vector3.zero;
				CaIPage_16_17_view.localScale = Vector3.one;
				
				C_ShowBoxReward Controler = new C_ShowBoxReward();
				_root.MVCManagerInc.add_control("C_ShowBoxReward", Controler);
				
				Controler.Build(CaIPage_16_17_view.gameObject,transform);
				Controler.Modeler.setInfo(m_RewardData, 125);
				// onGainRewardConfirm runs when the panel confirms; both of its branches remove
				// the C_ShowBoxReward controller.
				Controler.Modeler.OnConfirmClick = new M_ShowBoxReward.OnConfirmDelegate(onGainRewardConfirm);
				Controler.Modeler.setPanelBtnState(boxType);
				
				EventCenter.instance().asyn_send(this, "checkNextNode");
		}
}
