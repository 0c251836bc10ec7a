/*
 * Runs a two-tab roster screen that lists heroes in one grid and hero-soul goods in another, plus
 * bag expansion, selling and soul combining. Each tab builder loads and orders its data into a
 * shared list (Herolist or PieceList), then points the scroll view's init and stop delegates at
 * that tab's item factory, so the scroll view only ever feeds the active tab. Item controllers are
 * kept in generalList and soulList and reused by index across rebuilds. tabInit makes the first
 * build of each tab spawn items and play a slide-in animation. Server replies arrive through
 * EventCenter callbacks, which refresh data and rebuild lists. Viewer must be assigned before
 * init.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_Generals:ModelBase
{
		/*
	 * 自身视图
	 * */
		public V_Generals Viewer;
	
		public C_Generals Controller;
	
		/// <summary>
		/// Not read anywhere in this class.
		/// </summary>
		private ArrayList copyList;
	
		private List<Hero> Herolist;
		
		private List<Goods> PieceList;
		
		private List<C_GeneralsItem> generalList;
		
		private List<C_GeneralsSoulItem> soulList;
	
		/// <summary>
		/// Scratch fields overwritten by each call of initTrsfItem or initTrsfItem_Piece; they only
		/// hold the most recently created or reused item.
		/// </summary>
		private Transform templateTrsf;
	
		private C_GeneralsItem templateItem;
	
		private C_GeneralsSoulItem templateSoulItem;
	
		private JSONArray AllHeroArray;

		private HeroServiceDao heroService;
	
		private int currentTab=0;
		private int lastTab=0;
		
		private string[] btnLabel;
		//是否已经初始化列表
		private bool[] tabInit;

		/// <summary>
		/// Hero count taken before sorting; disposeStopLoop stops item creation at this index.
		/// </summary>
		private int generalNum;

		private int generalSoulNum;
	
		public void init ()
		{
				btnLabel = new string[]{_root.getLanguageByCode (10187),_root.getLanguageByCode (10188)};
				
				heroService = _root.heroService;
				
				copyList = new ArrayList ();
		
				Herolist = new List<Hero>(); 
				
				// bagType 15 marks the hero tab and 7 the soul tab; on_SellBtn_click reads it to
				// pick which sell window to open.
				BagParam.bagType = 15;
				
				soulList = new List<C_GeneralsSoulItem>();
		
				generalList = new List<C_GeneralsItem>();
		
				addEventListener ();
		
				// Sized after addEventListener but before the first list build, because
				// initGeneralsList reads tabInit[0].
				tabInit = new bool[Viewer.SVC.Grids.Length];
				
				for(int i=0;i<Viewer.SVC.Grids.Length;i++)
				{
						tabInit[i]=false;
				}
				initGeneralsList();
		}
	
		public void Show ()
		{
				// tabInit[0] is already true after init, so this rebinds the delegates and
				// refreshes visibility without replaying the animation.
				initGeneralsList ();
		}
	
		/// <summary>
		/// Coroutine that waits one frame end, then destroys every item controller and replaces
		/// both lists with empty ones.
		/// </summary>
		public IEnumerator subInit ()
		{
				yield return new WaitForEndOfFrame ();
				for (int i=0; i<generalList.Count; i++) {
						generalList [i].Destroy ();
						generalList [i] = null;
				}
				generalList = new List<C_GeneralsItem> ();
		
				for (int j=0; j<soulList.Count; j++) {
						soulList [j].Destroy ();
						soulList [j] = null;
				}
				soulList = new List<C_GeneralsSoulItem> ();
		}

		public void addEventListener ()
		{

				// Replies are delivered to the public methods with these exact names, so renaming
				// Php_18_6 or Php_13_2 breaks the binding; Destroy removes both registrations.
				EventCenter.instance().asyn_add(this,"Php_18_6");
				EventCenter.instance().asyn_add(this,"Php_13_2"); //扩展武将包回调
			
				Viewer.GeneralsBtn.onClick.Add(new EventDelegate(this,"on_GeneralsBtn_click",new EventData(this,null)));
				
				Viewer.GeneralsSoulBtn.onClick.Add(new EventDelegate(this,"on_GeneralsSoulBtn_click",new EventData(this,null)));
				
				Viewer.EnLargeTeamBtn.onClick.Add(new EventDelegate(this,"on_Expand_Click",new EventData(this,null)));
				
				Viewer.SellBtn.onClick.Add(new EventDelegate(this,"on_SellBtn_click",new EventData(this,null)));
		}
		/*
		//获取将领列表
		*/
		public void get_generals_list(){
			JSONNode json = new JSONClass() as JSONNode;
			json["code"] = "18-1";
			json["data"] = string.Empty;
			_root.NetProxyInc.send_to_socket_php(json,true);
		}
		/*
		*将领武将回调
		*/
		public void Php_18_6(EventData _v){
			JSONNode v_data=_v.Data as JSONNode;
			int code = v_data["code"].AsInt;
			if(code == 0){
					JSONNode content = v_data["content"];
					JSONArray itemlist  = content["itemlist"] as JSONArray;
					_root.BagDataInc.analyseArrayDatas(itemlist,false);		
					_root.heroService.refreshHeroList(content["rewards"]["herolist"] as JSONArray);
					
					for(int i=0;i<Viewer.SVC.Grids.Length;i++){
							tabInit[i]=false;
					}
					Viewer.SVC.resetHasMoreData();
					Viewer.SVC.resetRecodeIndex();
					
					JSONNode rewardnode = content["rewards"];
					RewardData rewardData = new RewardData();
					rewardData.init(_root,rewardnode);
					Transform trsf = Instantiate (Viewer.CombineReward as Transform) as Transform;
					trsf.parent = SceneConfig.instance().NGUIRoot;
					trsf.localPosition = Vector3.zero;
					trsf.localScale = Vector3.one;
					C_RewardWindow rewardWindow = new C_RewardWindow();
					
					_root.MVCManagerInc.add_control("C_RewardWindow",rewardWindow);
					rewardWindow.Build(trsf.gameObject,this.transform);
					rewardWindow.Modeler.setInfo(rewardData);
					
					initGeneralsSoul();
			}
		}
		/*
		*扩展武将包回调
		*/
		public void Php_13_2(EventData _v){
			JSONNode v_data=_v.Data as JSONNode;
			int code=v_data["code"].AsInt;
			if(code == 0){
				JSONNode content=v_data["content"];
				// On success the purse and both bag fields are copied into UserInfo before
				// refreshHeroBagCapacity, which reads bagsize.
				_root.RefreshPurse(content["purse"],false);//刷新用户元宝
				_root.UserInfo["bagsize"]=content["userinfo"]["bagsize"];
				_root.UserInfo["bagbuy"]=content["userinfo"]["bagbuy"];
				refreshHeroBagCapacity();
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10061));
			}
		}
	
		public void on_GeneralsBtn_click (EventData e)
		{
			BagParam.bagType = 15;
			switchTab (0);
			
			initGeneralsList ();
		}
		public void on_GeneralsSoulBtn_click ()
		{
			BagParam.bagType = 7;
			switchTab (1);		
			initGeneralsSoul ();
		}

		public void on_Expand_Click ()
		{
				Transform trsf = Instantiate (Viewer.TipsPanel as Transform) as Transform;
				trsf.parent = SceneConfig.instance().NGUIRoot;
				trsf.localScale = new Vector3 (1, 1, 1);
				trsf.localPosition = new Vector3 (0, 0, 0);
				TipPanel tipPanel = trsf.GetComponent <TipPanel> ();
				tipPanel.confirm=new TipPanel.ConfirmCallBack(onExtendConfirm);
				// The price shown is (bagbuy entry + 1) * 25; with a bagbuy entry of 2 the text
				// shows 75.
				tipPanel.init(_root.getLanguageByCode(10059),
                              _root.getLanguageByCode(10189)+((_root.UserInfo["bagbuy"][BagParam.HeroBagBtnType[0]].AsInt+1)*25)+_root.getLanguageByCode(10015));
		}
		
		/// <summary>
		/// Sends request "13-2" with index "0"; the reply is handled by Php_13_2.
		/// </summary>
		private void onExtendConfirm(){
			JSONNode json = new JSONClass() as JSONNode;
			json["code"] = "13-2";
			json["data"] = new JSONClass() as JSONNode;
			json["data"]["index"]=((int)0).ToString();
			_root.NetProxyInc.send_to_socket_php(json,true);
		}
		
		/// <summary>
		/// Opens a different sell window depending on which tab last set BagParam.bagType.
		/// </summary>
		public void on_SellBtn_click(EventData e){
			if(BagParam.bagType==15){
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["GeneralsSell"]);
			}else{
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["SellGoods"]);
			}
		}
		
		/*
		 * 武将与武将魂切换标签
		 * */
		public void switchTab(int tabId){
				// The selected tab gets sprite "bt_006" and every other tab "bt_007", for both the
				// background and the button's normal state.
				for(int i=0;i<Viewer.TabBtn.Length;i++){
					if(i==tabId){
						Viewer.TabBtn[i].bgSprite.spriteName="bt_006";
						Viewer.TabBtn[i].button.normalSprite="bt_006";
					}else{
						Viewer.TabBtn[i].bgSprite.spriteName="bt_007";
						Viewer.TabBtn[i].button.normalSprite="bt_007";
					}
				}
				
				if (tabId == 0) {
						Viewer.Grid.gameObject.SetActive(true);
						Viewer.SoulGrid.gameObject.SetActive(false);
				} else {
						Viewer.Grid.gameObject.SetActive(false);
						Viewer.SoulGrid.gameObject.SetActive(true);
				}
		}

		//初始化将领列表
		private void initGeneralsList ()
		{
				Viewer.Grid.gameObject.SetActive(true);
				Viewer.SoulGrid.gameObject.SetActive(false);
				Viewer.EnLargeTeamBtn.gameObject.SetActive(true);
				Viewer.SellBtn.gameObject.SetActive(true);
				Viewer.CarrySign.SetActive(true);

				// Herolist holds the unsorted list only long enough to record the count, then is
				// replaced by the display order that initTrsfItem indexes into.
				Herolist=heroService.getAllHeros();
				int preCount= generalNum = Herolist.Count;
				Herolist = getHeroListSort ();

				int len = generalList.Count;
				// Delegates are swapped on every build because the soul tab installs its own on
				// the same scroll view.
				Viewer.SVC.onStopDelegate=new ScrollViewControl.OnStopDelegate(disposeStopLoop);
				Viewer.SVC.onInitDelegate=new ScrollViewControl.OnInitDelegate(initTrsfItem);
				Viewer.SVC.setGridIndex(0);
				Viewer.SVC.isResetItemPosition(false);
				
				if(!tabInit[0]){
					tabInit[0]=true;
					Viewer.SVC.InitItem();
					// len was read before InitItem, so this hides previously existing items from
					// index preCount up to len - 1.
					for (int i=preCount; i<len; i++) {
							generalList [i].setViewActive(false);
					}
					// The grid starts at x = -640 while items sit at x = 0, so
					// generalPalyAnimation's tween to x = 640 slides them into view.
					Viewer.Grid.transform.localPosition=new Vector3(-640,0,0);
					StartCoroutine(generalPalyAnimation());
					refreshHeroBagCapacity();
				}
				//不足预加载的数量要全部重置位置，生成的武将原来为隐藏状态，现在把它隐藏掉
				for (int i=generalList.Count,totalLen=Herolist.Count; totalLen<i; totalLen++) {
						generalList [totalLen].setViewActive(false);
				}

				StartCoroutine(resetScrollView());
		}

		/// <summary>
		/// Waits 0.05 seconds, then re-anchors the container and resets the scroll position.
		/// </summary>
		private IEnumerator resetScrollView (){
			yield return new WaitForSeconds(0.05f);
			Viewer.Container.ResetAnchors ();
			Viewer.Scroll.ResetPosition ();
		}
		
		/// <summary>
		/// Scroll-view init callback: reuses generalList[index] when it exists, otherwise
		/// instantiates a new row and appends its controller, so generalList[index] always matches
		/// Herolist[index].
		/// </summary>
		private void initTrsfItem (Transform parent,int index)
		{
				if(index<generalList.Count){//本来就是else里面，但是列表增加一条后，由于生成在Herolist前面，所以导致生成多了一个
					templateItem=generalList[index];//因为上面抛弃了最底端的一条，这里传入的index是从0开始编号的，
				}else{
					templateTrsf = Instantiate (Viewer.GeneralsItem as Transform) as Transform;
					templateTrsf.parent = parent;
					// Rows inside the preloaded range start at x = 0 to be animated in; later rows
					// start at x = 640, already in their final place. With cellHeight 120, index 3
					// sits at y = -360.
					if(index<Viewer.SVC.PreInitCount){//武将隐藏时的坐标是X=640,Y=-index* 120
						templateTrsf.localPosition=new Vector3(0,-1*index*Viewer.Grid.cellHeight,0);
					}else{
						templateTrsf.localPosition=new Vector3(640,-1*index*Viewer.Grid.cellHeight,0);
					}
					templateTrsf.localScale = Vector3.one;
					templateTrsf.gameObject.SetActive(true);
					templateItem = new C_GeneralsItem ();
					templateItem.Build (templateTrsf.gameObject,this.transform);
					generalList.Add(templateItem);
				}
				
				templateItem.Modeler.setItemIndex(index);
				templateItem.setViewActive(true);
				templateItem.Modeler.initData(Herolist[index]);
		}
		
		/// <summary>
		/// Returns true once index reaches generalNum, which tells the scroll view to stop creating
		/// rows.
		/// </summary>
		private bool disposeStopLoop (int index){
			if(index>=generalNum){
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// index is a display position, matching the sorted Herolist order used to fill
		/// generalList.
		/// </summary>
		public void setItemLock(bool isLock,int index){
			generalList[index].Modeler.setItemLockState(isLock);
		}
		
		IEnumerator generalPalyAnimation ()
		{
				yield return new WaitForEndOfFrame ();
				yield return new WaitForEndOfFrame ();
				yield return new WaitForEndOfFrame ();
		
				int len = generalList.Count;
				for (int i = 0; i < len; i++) {
						// Only the first 8 rows are tweened, each delayed 0.08 s more than the
						// last (row 5 starts at 0.4 s); the rest are snapped to x = 640.
						if(i<8){
							TweenPosition ps = TweenPosition.Begin (generalList [i].Viewer.gameObject, 0.3f, new Vector3 (640, generalList [i].Viewer.transform.localPosition.y, 0));
							ps.delay = 0.08f * i;
							ps.animationCurve = new AnimationCurve (new Keyframe (0, 0, 2, 2), new Keyframe (1, 1, 0, 0));
						}else{
							generalList[i].Viewer.transform.localPosition=new Vector3(640,generalList [i].Viewer.transform.localPosition.y, 0);
						}
				}
		}

		//武将魂的动画效果
		IEnumerator soulPalyAnimation ()
		{
				yield return new WaitForEndOfFrame ();
				yield return new WaitForEndOfFrame ();
				yield return new WaitForEndOfFrame ();

				int len = soulList.Count;
				for (int i = 0; i < len; i++) {
						if(i<8){
							// Same staggered slide as the hero tab, but each tween lasts 0.15 s
							// instead of 0.3 s.
							TweenPosition ps = TweenPosition.Begin (soulList [i].Viewer.gameObject, 0.15f, new Vector3 (640, soulList [i].Viewer.transform.localPosition.y, 0));
							ps.delay = 0.08f * i;
							ps.animationCurve = new AnimationCurve (new Keyframe (0, 0, 2, 2), new Keyframe (1, 1, 0, 0));
						}else{
							soulList[i].Viewer.transform.localPosition=new Vector3(640,soulList [i].Viewer.transform.localPosition.y, 0);
						}
				}
		}

		/*
		* 刷新武将包存储容量
		*/
		private void refreshHeroBagCapacity(){
			JSONNode usinfo=_root.UserInfo;
			int num=usinfo["bagsize"]["heroes"].AsInt;
			// Displays count over capacity, for example "12/50", using the count of Herolist.
			Viewer.GeneralsNum.text=Herolist.Count+"/"+num;
		}
		
		/// <summary>
		/// Returns the first entry whose hero_id matches, or the first array element when none
		/// does.
		/// </summary>
		public JSONNode getHeroItemInfo (JSONArray _data,int _heroId)
		{
				int len = _data.Count;
				JSONNode retHero = _data [0] as JSONNode;
				for (int i=0; i<len; i++) {
						if (_heroId == _data [i] ["hero_id"].AsInt) {
								retHero = _data [i] as JSONNode;
								break;
						}
				}

				return retHero;
		}

		//获取将领的队列排序
		public List<Hero>  getHeroListSort(){
				List<Hero> sortList=new List<Hero>();
				foreach (Hero data in heroService.getAllHeros()) {
						// Heroes in positions 0 to 5 come first and are ordered by ascending
						// position with an exchange sort.
						if(data.getPosition()>=0 && data.getPosition()<6){//上阵位置再前面
								sortList.Add(data);
						}
				}
				Hero temp;
				for (int j=0; j<sortList.Count; j++) {
						for (int i=j+1; i<sortList.Count; i++){
								if(sortList[j].getPosition()>sortList[i].getPosition()){
										temp=sortList[i];
										sortList[i]=sortList[j];
										sortList[j]=temp;
								}
						}
				}

				List<Hero> tempList=new List<Hero>();
				// Heroes with position above 5 follow, ordered by the service's star-and-level
				// sort; locked and then unlocked heroes, filtered by getHeroByGoInfoBattle with 0,
				// are appended last.
				foreach(Hero hero in heroService.getAllHerosPositionGreaterThanZero())
				{
						//其他位置再后面
						if(hero.getPosition()>5){
								tempList.Add(hero);	
						}
				}
				
				heroService.sortHeroByStarAndLevel(tempList);
				sortList.AddRange(tempList);

				sortList.AddRange(heroService.getHeroByGoInfoBattle(heroService.getAllLockedHeros(),0));
				sortList.AddRange(heroService.getHeroByGoInfoBattle(heroService.getAllUnlockedHeros(),0));

				return sortList;
		}

		/// <summary>
		/// Exchange sort in place, by stars descending and then count descending; the same list
		/// object is returned.
		/// </summary>
		public List<Goods> heroHunListSort(List<Goods> hunlist){
		
			Goods temp = new Goods();
			int count = hunlist.Count;
			bool isSort = false;
			for (int i = 0; i < count; i++) {
				for (int j = i + 1; j < count; j++){
					isSort = false;
					if(hunlist[i].getStars() < hunlist[j].getStars()){
						isSort = true;
					}else if(hunlist[i].getStars() == hunlist[j].getStars() && hunlist[i].getCount() < hunlist[j].getCount()){
						isSort = true;
					}
					if (isSort){
						//一个规则， 先按Star排， 如果Star一样: 则按count排
						temp=hunlist[j];
						hunlist[j]=hunlist[i];
						hunlist[i]=temp;
					}
				}
					
			}
			return hunlist;
		}
		
		//初始化武将魂列表
		public void initGeneralsSoul ()
		{
				Viewer.Grid.gameObject.SetActive(false);
				Viewer.SoulGrid.gameObject.SetActive(true);

				//隐藏扩展按钮
				Viewer.EnLargeTeamBtn.gameObject.SetActive(false);
				//一键卖出隐藏
				Viewer.CarrySign.SetActive(false);
			
				// Type 7 goods are the soul items; when the bag returns null the tab keeps its
				// grid switch but builds nothing.
				List<Goods>datas=_root.BagDataInc.getGoodsByType(7);
				if(datas == null){
					return;
				}
				if(PieceList==null)
				{
						PieceList = new List<Goods>();
				}else{
						PieceList.Clear();
				}
				
				datas=heroHunListSort(datas);
				generalSoulNum = datas.Count;
				// First pass appends souls whose count reaches their combine requirement; with
				// need 10, a count of 25 gives num 2 and is added here.
				for (int ii=0;ii<generalSoulNum;ii++)
				{
					
					int card_need= datas[ii].getCombineneeds();
					int card_num = datas[ii].getCount();
					int num = card_num / card_need;
					if(0<num)
					{
						PieceList.Add(datas[ii]);
					}
				}
				// Second pass appends souls below the requirement, such as a count of 7 with need
				// 10 (quYu -3). A count equal to the need gives quYu 0, so it is added only by the
				// first pass, never twice.
				for (int ii=0;ii<generalSoulNum;ii++)
				{
					
						int card_need= datas[ii].getCombineneeds();
						int card_num = datas[ii].getCount();
						int quYu=card_num-card_need;
					if(quYu<0)
						{
						PieceList.Add(datas[ii]);
						}
				}

				Viewer.SVC.onInitDelegate=new ScrollViewControl.OnInitDelegate(initTrsfItem_Piece);
				Viewer.SVC.onStopDelegate=new ScrollViewControl.OnStopDelegate(disposeStopLoop_Piece);
				Viewer.SVC.setGridIndex(1);
				Viewer.SVC.isResetItemPosition(false);
				//只初始化并播放动画一次
				if(!tabInit[1]){
						tabInit[1]=true;
						Viewer.SVC.InitItem();
						// Forces the soul grid to lay out now, then offsets it by -640 for the
						// slide-in animation.
						Viewer.SoulGrid.repositionNow = true;
						Viewer.SoulGrid.transform.localPosition=new Vector3(-640,0,0);
						StartCoroutine(soulPalyAnimation());
				}
				//不足预加载的数量要全部重置位置
				for (int i=soulList.Count,totalLen =PieceList.Count; totalLen<i; totalLen++) {
						soulList [totalLen].Viewer.gameObject.SetActive(false);
				}

				StartCoroutine(resetScrollView());
		}

		private void initTrsfItem_Piece (Transform parent,int index)
		{
				// Reuses an existing soul row and re-shows it; unlike the hero tab, rows made here
				// are never explicitly activated.
				if(index<soulList.Count){
					templateSoulItem=soulList[index];
					templateSoulItem.Viewer.gameObject.SetActive(true);
				}else{
					templateTrsf = Instantiate (Viewer.SoulItem as Transform) as Transform;
					templateTrsf.parent = parent;
					if(index<Viewer.SVC.PreInitCount){
						templateTrsf.localPosition=new Vector3(0,-1*index*Viewer.SoulGrid.cellHeight,0);
					}else{
						templateTrsf.localPosition=new Vector3(640,-1*index*Viewer.SoulGrid.cellHeight,0);
					}
					templateTrsf.localScale = Vector3.one;
					templateSoulItem = new C_GeneralsSoulItem ();
					templateSoulItem.Build (templateTrsf.gameObject,this.transform);
					soulList.Add(templateSoulItem);
				}
				templateSoulItem.Modeler.initData (PieceList [index]);
		}
		
		/// <summary>
		/// Stops soul row creation at the end of PieceList.
		/// </summary>
		private bool disposeStopLoop_Piece (int index){
			if(index>=PieceList.Count){
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Sends request "18-6" with the given user item id; a successful reply reaches Php_18_6,
		/// which rebuilds the soul tab.
		/// </summary>
		public void onHeroCombineClick (string _goodId)
		{
				JSONNode json = new JSONClass() as JSONNode;
				json ["code"] = "18-6";
				json ["data"] = new JSONClass() as JSONNode;
				json ["data"] ["user_item_id"] = _goodId;
				_root.NetProxyInc.send_to_socket_php (json, true);
		}
		
		//合成成功后关闭
		public void HeroInfoClose(){
			_root.MVCManagerInc.del_control("C_HeroInfo");
		}

		public void Destroy ()
		{
				// Removes only the two EventCenter registrations made in addEventListener.
				EventCenter.instance().remove(this,"Php_18_6");
				EventCenter.instance().remove(this,"Php_13_2");
		}
}
