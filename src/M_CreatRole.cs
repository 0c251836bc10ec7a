/*
 * Model for character creation. init binds the buttons and the centering callback, then selects
 * gender 1, which also fills in a random nickname. Every gender change, whether from gender
 * buttons, change buttons or the scroll view settling on a child, goes through setGender.
 * setGender recolours the buttons and regenerates the name, and moveAnima then cross-fades the two
 * figures. Name parts are loaded once from the SQLite table sg_createrolestring into three JSON
 * arrays. Creating the role stores the gender in Config and sends "register" with the nickname.
 */
using UnityEngine;
using SimpleJSON;

public class M_CreatRole : ModelBase
{
	public V_CreatRole Viewer;
	public C_CreatRole Controler;

	/// <summary>
	/// The three arrays stay null until the first random name is requested. After that they are
	/// reused.
	/// </summary>
	private JSONArray surnameList;//名字_姓氏
	private JSONArray male_nameList;//名字_姓名
	private JSONArray female_nameList;//名字_名字
		
	/// <summary>
	/// Either 0 or 1. A value of 1 draws the second name part from male_nameList, and any other
	/// value uses female_nameList.
	/// </summary>
	private int currentGender;
    
	public void init()
	{
		// The view is kept hidden while handlers and the starting gender are set up, then shown.
		Viewer.gameObject.SetActive(false);
		Viewer.RandomBtn.onClick.Add(new EventDelegate(this, "on_RandomBtn_click", new EventData(this, null)));
		Viewer.CreatBtn.onClick.Add(new EventDelegate(this, "on_CreatBtn_click", new EventData(this, null)));

		for (int i =0;i < Viewer.GenderBtn.Length;i++)
		{
			// The button index is passed as the event data, and on_GenderBtn_click treats it as
			// the gender number. ChageBtn below uses the same handler and indices.
			Viewer.GenderBtn[i].onClick.Add(new EventDelegate(this, "on_GenderBtn_click",new EventData(this,null,i)));
		}

		for (int i =0;i < Viewer.ChageBtn.Length;i++)
		{
			Viewer.ChageBtn[i].onClick.Add(new EventDelegate(this, "on_GenderBtn_click",new EventData(this,null,i)));
		}
		Viewer.CenterChild.onCenter = onFinished;//绑定停下时回调
		startAnima(1);
        // This also generates the first random nickname, because setGender calls
        // on_RandomBtn_click.
        setGender(1);
		Viewer.gameObject.SetActive(true);
	}

	//创建角色
	public void on_CreatBtn_click(EventData e)
	{
		if (Viewer.NickName.value == string.Empty)
		{
			_root.log(_root.getLanguageByCode(10268));
			return;
		}
		// Gender is stored as "0" or "1" before registering.
		_root.Config["Gender"] = currentGender.ToString();	
		_root.send("register",Viewer.NickName.value);
	}
	
	//设置角色性别
	private void setGender(int nowselect)
	{	
		// The selected gender's button and icon background turn white and the other pair turns
		// blue. The matching GenderShowObjs entry is the only one shown.
		if(nowselect == 0)
		{
			Viewer.GenderShowObjs[0].SetActive(true);
			Viewer.GenderShowObjs[1].SetActive(false);
			Viewer.GenderBtn[0].GetComponent<UISprite>().color = Color.white;
			Viewer.IconBgs[0].color = Color.white;
			
			
			
			Viewer.GenderBtn[1].GetComponent<UISprite>().color = Color.blue;
			Viewer.IconBgs[1].color = Color.blue;
		}
		else
		{
			Viewer.GenderShowObjs[0].SetActive(false);
			Viewer.GenderShowObjs[1].SetActive(true);
			
			Viewer.GenderBtn[1].GetComponent<UISprite>().color = Color.white;
			Viewer.IconBgs[1].color = Color.white;
			
			Viewer.GenderBtn[0].GetComponent<UISprite>().color = Color.blue;
			Viewer.IconBgs[0].color = Color.blue;
		}
		currentGender = nowselect;
		// Changing gender always replaces the nickname with a new random one for that gender.
		on_RandomBtn_click(null);
	}

	//重置性别动画
	private void startAnima(int randomGender)
	{
		Viewer.RoleAlphas[randomGender].ResetToBeginning();
		Viewer.RoleScales[randomGender].ResetToBeginning();
		Viewer.RoleAlphas[randomGender].PlayForward();
		Viewer.RoleScales[randomGender].PlayForward();
	}

	//载入随机名字数据
	private void loadNameData()
	{
		string querySql = "SELECT * FROM sg_createrolestring";
		SQLiteQuery qiAllPic = new SQLiteQuery(_root.ConnDBInc.DB, querySql);
		// Rows are matched by id. Any row whose id is not one of the three names is ignored.
		while (qiAllPic.Step())
		{			
			string id = qiAllPic.GetString("id");
			if (id == "surname")
			{
				surnameList = JSON.Parse(qiAllPic.GetString("value")) as JSONArray;
			}
			else if (id == "male_name")
			{
				male_nameList = JSON.Parse(qiAllPic.GetString("value")) as JSONArray;
			}
			else if (id == "female_name")
			{
				female_nameList= JSON.Parse(qiAllPic.GetString("value")) as JSONArray;
			}
		}
		qiAllPic.Release();
	}

	/// <summary>
	/// 获取性别随机值
	/// </summary>
	/// <param name="datas">性别数据.</param>
	/// <returns></returns>
	private string getRandomValue(JSONArray datas)
	{
		int dataLength = datas.Count;
		// Random.Range with ints excludes the upper bound. For example, a count of 3 gives an
		// index of 0, 1 or 2.
		int randomNum = UnityEngine.Random.Range(0,dataLength);
		return datas[randomNum];
	}
	
	private void moveAnima(int oldgender,int newgender,bool scroll)
	{
		int num = 0;
		// The scroll target is x=0 for gender 0 and x=-640 for gender 1.
		if(newgender==0)
		num= 0;
		else
		num= -640;
		
		// The old gender's figure fades from 1 to 0 and the new one fades from 0 to 1.
		Viewer.MoveAlphaAnima[oldgender].ResetToBeginning ();
		Viewer.MoveAlphaAnima[oldgender].from =1;
		Viewer.MoveAlphaAnima[oldgender].to = 0;
		Viewer.MoveAlphaAnima[oldgender].PlayForward ();
		
		Viewer.MoveAlphaAnima[newgender].ResetToBeginning ();
		Viewer.MoveAlphaAnima[newgender].from = 0;
		Viewer.MoveAlphaAnima[newgender].to = 1;
		Viewer.MoveAlphaAnima[newgender].PlayForward ();
		if (scroll)
		{
            SpringPanel.Begin(Viewer.ScrollView.gameObject, new Vector3(num, 0, 0), 8);
		}
	}
	
	private void onFinished(GameObject obj)
	{
		// The centered child's name is parsed as the gender index, so the children must be named
		// "0" and "1". No scroll is requested because centering has already moved the view.
		int newSelect = int.Parse(obj.name);
		
		if (currentGender == newSelect)
		{
			return;
		}
		
		int oldSelect = currentGender;			
		if (newSelect != currentGender)
		{			
			setGender(newSelect);
		}		
		moveAnima(oldSelect, newSelect, false);	
	}
	
	public void on_GenderBtn_click(EventData e)
	{
		// The index comes from the EventData created in init. Selecting the current gender again
		// does nothing.
		int newSelect = (int)e.Data;

		if (currentGender == newSelect)
		{
			return;
		}

        int oldSelect = currentGender;	    
		if (newSelect != currentGender)
		{			
            setGender(newSelect);
		}
		moveAnima(oldSelect, newSelect, true);
	}

    ///生成随机名字
    public void on_RandomBtn_click(EventData e)
    {
        // The data loads lazily on first use. All three arrays are filled in the same pass.
        if (surnameList == null)
        {
            loadNameData();
        }
        string name = getRandomValue(surnameList);

        if (currentGender == 1)
        {
            name += getRandomValue(male_nameList);
        }
        else
        {
            name += getRandomValue(female_nameList);
        }
        Viewer.NickName.value = name;
    }

	private void on_LeftBtn_click()
    {
	    // Only acts when the current gender is 0. For example, with current 0, newSelect is 1 and
	    // the view switches to gender 1. With current 1 it returns at once.
	    int newSelect= currentGender==0?1:0;

		int oldSelect = currentGender;

		if (oldSelect ==1)
		{
			return;
		}
		
		if (newSelect != currentGender)
		{			
			setGender(newSelect);
		}

		moveAnima(oldSelect, newSelect, true);
	}

	private void on_RightBtn_click()
    {
		// This mirrors the left handler and only acts when the current gender is 1, switching to
		// 0.
		int newSelect= currentGender==0?1:0;

		int oldSelect = currentGender;
		
		if (oldSelect ==0)
		{
			return;
		}
		
		if (newSelect != currentGender)
		{			
			setGender(newSelect);
		}

		moveAnima(oldSelect, newSelect, true);
	}
}
