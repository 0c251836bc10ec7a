/*
 * Drives the destiny screen. init hooks up the return and middle-node buttons, registers the 24-1
 * and 24-2 response events and requests 24-1. Each 24-1 reply fills the node panel from the
 * sg_destiny SQLite table, the header from user info, and the player portrait. A middle click
 * checks stars and copper, then runs the Effects coroutine, which sends 24-2 partway through. The
 * 24-2 reply updates heroes, bonuses and purse and requests 24-1 again; Destroy undoes init's
 * registrations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;


public class M_Destiny : ModelBase
{	
	public V_Destiny Viewer;
	public C_Destiny Controler;
	
	/// <summary>
	/// Current destiny id from the 24-1 response; it selects the sg_destiny row and drives the edge
	/// and upgrade-range checks.
	/// </summary>
	private	int 			id;
	private JSONNode info;
	private	int 			firstTimeCome = 0;
	/// <summary>
	/// Star cost from the current sg_destiny row, kept as text and parsed on each click.
	/// </summary>
	private string 		needStar;
	private int 		avaliableStar;
	/// <summary>
	/// Zero until the first animation: that run activates AnimateT, and later runs rebind the
	/// Animator instead.
	/// </summary>
	private int 		count = 0;
	/// <summary>
	/// Zero means setMiddleInfo may store a new leftName; Effects decrements it after showing
	/// leftName, so the next lookup overwrites it.
	/// </summary>
	private int 		nameChangeCount = 0;
	private string 		leftName = string.Empty;
	private int 		colorCount = 1;
	private int			colorType = 2;
	private	double		totalCopper;
	private	int			neededCopper;
	private int 		comeCount = 0;
	private int totalStars;
	
	public M_Destiny()
	{

	}
	
	/// <summary>
	/// Registers for the four response events before the first 24-1 request goes out; Destroy
	/// removes them by the same names.
	/// </summary>
	public void init()
	{
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this,"on_ReturnBtn_click",new EventData(this,null)));
		Viewer.DestinyMiddleClick.onClick.Add(new EventDelegate(this,"on_DestinyMiddle_click",new EventData(this,null)));
		
		EventCenter.instance().asyn_add(this,"Php_24_1");
		EventCenter.instance().asyn_add(this,"Php_24_1_error");
		EventCenter.instance().asyn_add(this,"Php_24_2");
		EventCenter.instance().asyn_add(this,"Php_24_2_error");
		
		destinyInit();
	}
	
	/// <summary>
	/// Must name the same four events as init; ReleaseTexture frees the portrait that Php_24_1
	/// loaded under the Destiny group.
	/// </summary>
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_24_1");
		EventCenter.instance().remove(this,"Php_24_1_error");
		EventCenter.instance().remove(this,"Php_24_2");
		EventCenter.instance().remove(this,"Php_24_2_error");
		
		SceneConfig.instance().ReleaseTexture("Destiny");
	}
	
	/// <summary>
	/// Plays the activation over about 1.8 seconds (0.2+0.4+0.1+0.1+0.5+0.2+0.3) and sends the 24-2
	/// request after the fourth wait; its last step restores the layout and turns the middle
	/// collider back on.
	/// </summary>
	private IEnumerator Effects()
	{
		if (count==0)
		{
			Viewer.AnimateT.active = true;
			count++;
		}
		else
		{
			Viewer.Anima.Rebind();
		}
		
		yield return new WaitForSeconds(0.2f);
		(Viewer.StarT.GetComponent("TweenTransform") as TweenTransform).enabled=true;
		
		yield return new WaitForSeconds(0.4f);
		// The star is hidden, rewound and moved back to its start position before it is shown
		// again, so every run starts from the same place.
		Viewer.StarT.active = false;
		(Viewer.StarT.GetComponent("TweenTransform") as TweenTransform).enabled=false;
		(Viewer.StarT.GetComponent("TweenTransform") as TweenTransform).ResetToBeginning();
		Viewer.StarT.localPosition = new Vector3(-175,360,0);
		Viewer.StarT.active = true;
		
		yield return new WaitForSeconds(0.1f);
		if (id != 1)
		{
			Viewer.LeftDestinyT.active = true;
		}
		Viewer.MiddleDestinyT.active = true;
		Viewer.Text.transform.active = true;
		Viewer.RightDestinyT.active = true;
		
		yield return new WaitForSeconds(0.1f);
		Viewer.DestinyLeft.active = false;
		Viewer.DestinyMiddle.active = false;
		Viewer.PikapikaT.active = false;
		Viewer.DestinyRight.active = false;
			
		// The 24-2 request goes out mid-animation; its reply refreshes the bonuses and purse and
		// then asks for 24-1 again.
		destinyActive();
		
		yield return new WaitForSeconds(0.5f);
		Viewer.LeftDestinyT.active = false;
			
		// colorCount starts at 1, so the first run gives 1 % 3 + 1 = 2, the next 3, then 1, and
		// the cycle repeats.
		colorType = colorCount%3 + 1;
		(Viewer.MiddleDestinyT.GetComponent("UISprite") as UISprite).spriteName = "tianming_" + colorType;
		(Viewer.MiddleDestinyT.GetComponent("UISprite") as UISprite).color = new Color(1,1,1,1);
		colorCount++;
		
		
		yield return new WaitForSeconds(0.2f);
		Viewer.MiddleDestinyName.transform.active = false;
		(Viewer.MiddleDestinyT.GetComponent("TweenTransform") as TweenTransform).enabled=true;
		(Viewer.Text.transform.GetComponent("TweenTransform") as TweenTransform).enabled=true;
		(Viewer.RightDestinyT.GetComponent("TweenTransform") as TweenTransform).enabled=true;
		(Viewer.RightDestinyName.transform.GetComponent("TweenScale") as TweenScale).enabled=true;
		
		(Viewer.LeftDestinyT.GetComponent("UISprite") as UISprite).color = new Color(0,0,1,1);
		Viewer.LeftDestinyName.text = leftName;
		
		
		
		yield return new WaitForSeconds(0.3f);
		Viewer.LeftDestinyT.active = true;
		nameChangeCount--;
		
		(Viewer.DestinyLeft.GetComponent("UISprite") as UISprite).spriteName = "tianming_" + colorType;
		Viewer.DestinyLeft.active = true;
		Viewer.DestinyMiddle.active = true;
		Viewer.PikapikaT.active = true;
		Viewer.DestinyRight.active = true;
		Viewer.LeftDestinyT.active = false;
		Viewer.Text.transform.active = false;
		Viewer.MiddleDestinyT.active = false;
		Viewer.RightDestinyT.active = false;
		
		(Viewer.MiddleDestinyT.GetComponent("TweenTransform") as TweenTransform).ResetToBeginning();
		(Viewer.Text.transform.GetComponent("TweenTransform") as TweenTransform).ResetToBeginning();
		(Viewer.RightDestinyT.GetComponent("TweenTransform") as TweenTransform).ResetToBeginning();
		(Viewer.RightDestinyName.transform.GetComponent("TweenScale") as TweenScale).ResetToBeginning();
		
		resetShowDestinyView();
	}
	
	public void on_ReturnBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
	}
	
	/// <summary>
	/// The collider is turned off first so further clicks do nothing while the checks or the
	/// animation run; each failed check turns it back on, and on success resetShowDestinyView does
	/// so at the end of Effects.
	/// </summary>
	public void on_DestinyMiddle_click(EventData e)
	{
		(Viewer.DestinyMiddle.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
		
		// needStar is only set once a 24-1 reply has run setMiddleInfo; int.Parse throws if it is
		// null or not numeric.
		if (avaliableStar < int.Parse(needStar))
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10101));
			(Viewer.DestinyMiddle.transform.GetComponent("BoxCollider") as BoxCollider).enabled = true;
		}
		else if ((double)totalCopper < (double)neededCopper)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10102));
			(Viewer.DestinyMiddle.transform.GetComponent("BoxCollider") as BoxCollider).enabled = true;
		}
		else
		{
			EventCenter.instance().asyn_send(this,"checkNextNode",null);
			StartCoroutine( Effects() );
		}
	}
	
	private void destinyInit()
	{
		JSONNode jh = new JSONClass();
		jh["code"] = "24-1";
		jh["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(jh,true);
	}
	
	private void destinyActive()
	{
		JSONNode jh = new JSONClass();
		jh["code"] = "24-2";
		jh["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(jh,true);
	}
	
	/// <summary>
	/// The id and star total are stored first because setMiddleInfo queries by id and setTopInfo
	/// copies totalStars into avaliableStar; the portrait goes into the Destiny texture group that
	/// Destroy frees.
	/// </summary>
	public void Php_24_1(EventData e)
	{
		JSONNode temp = (e.Data as JSONNode)["content"];
		id = temp["destiny_id"].AsInt;
		totalStars = temp["destinystars"].AsInt;
		
		setMiddleInfo();
		setTopInfo();
		// buffdata fills the bonus totals only on the first reply; after that Php_24_2 updates
		// them.
		if (firstTimeCome == 0)
		{
			JSONNode temp1 = temp["buffdata"];
			setBottomInfo(temp1);
			firstTimeCome ++;
		}
		Hero info = _root.heroService.RoleHeroInfo;
		Viewer.PlayerPic.mainTexture = SceneConfig.instance().LoadTexture("DialogHead/"+HeroIconUtil.getQuanjiangPicBySelf(info,_root),"Destiny");
		Viewer.PlayerPic.MakePixelPerfect();
	}
	
	public void Php_24_1_error(EventData e)
	{
		
	}
	
	/// <summary>
	/// Applies the hero and bonus updates and the purse, then requests 24-1 so that setMiddleInfo
	/// and setTopInfo run again with the new id and copper.
	/// </summary>
	public void Php_24_2(EventData e)
	{
		JSONNode temp = (e.Data as JSONNode)["content"];
		JSONNode temp1 = temp["buffdata"];
		_root.heroService.updateHeroList(temp);
		
		setBottomInfo(temp1);
		_root.RefreshPurse((e.Data as JSONNode)["content"]["purse"],false);
		
		destinyInit();
	}
	
	public void Php_24_2_error(EventData e)
	{
		
	}
	
	/// <summary>
	/// Also caches copper into totalCopper and the star total into avaliableStar, the two values
	/// the click handler checks.
	/// </summary>
	public void setTopInfo()
	{
		JSONNode temp = _root.UserInfo;
		Viewer.Level.text 		= temp["level"];
		Viewer.Name.text 		= temp["nickname"];
		Viewer.VipLevel.text 	= "VIP" + (string)temp["vip"] ;
		totalCopper = temp["copper"].AsDouble;
		Viewer.Copper.text 		= StringUtil.copperTranslate(temp["copper"].Value);
		Viewer.Coin.text 		= temp["gold"];
		avaliableStar = totalStars;
		Viewer.FbStarNum.text 		= "X"  + avaliableStar.ToString();
	}
	
	/// <summary>
	/// Reads the current sg_destiny row for its cost, name and abilities, then the previous and
	/// next rows for the side names; a previous or next id of "0" hides that side.
	/// </summary>
	public void setMiddleInfo()
	{
		string str;
		SQLiteQuery qr = null;
		
		str = "SELECT * FROM sg_destiny where id=" + id;
		qr = new SQLiteQuery(_root.ConnDBInc.DB,str);
		while(qr.Step())
		{
			info = qr.GetOneData();
			neededCopper = info["copper"].AsInt;
			Viewer.NeededCopper.text 	= info["copper"];
			needStar 					= info["stars"];
			Viewer.NeededStar.text	  	= _root.getLanguageByCode(10103) + needStar;
			
			Viewer.DestinyMiddleName.text = info["name"];
			// The animated middle labels are overwritten only while they still show the text for
			// language code 10104; otherwise resetShowDestinyView keeps them in step with
			// DestinyMiddleName.
			if (Viewer.MiddleDestinyName.text.Equals(_root.getLanguageByCode(10104)))
			{
				Viewer.MiddleDestinyName.text = info["name"];
				Viewer.Text.text = info["name"];
			}
			
			string plus = info["abilitydata"];
			string[] plusArr = plus.Split(',');
			int plusLength = plusArr.Length;
			int add = 0;
			
			// One ability uses slot 0 and shows plus[0]; two abilities use slots 1 and 2 through
			// add = 1 and show plus[1]. Any other count keeps add at 0 and leaves both toggles
			// unchanged.
			if (plusLength == 1)
			{
				add = 0;
				Viewer.plus[0].active = true;
				Viewer.plus[1].active = false;
			}
			else if (plusLength == 2)
			{
				add = 1;
				Viewer.plus[0].active = false;
				Viewer.plus[1].active = true;
			}
			
			for (int i = 0; i < plusLength; ++ i)
			{
				// Each ability has the form type|value, for example 6|250: types 6, 7 and 8 show
				// the value divided by 100 with integer division (+2 here), types 1, 4, 5 and 9
				// show it raw, and other types leave the slot untouched.
				string[] arr = plusArr[i].Split('|');
				int pt = int.Parse(arr[0]);
				
				switch (pt)
				{
					case 1 :
						Viewer.PlusTypes[i + add].text = setPlusType(arr[0]);
						Viewer.PlusNums[i + add].text  = "+" + arr[1];
						break;
					
					case 4 :
						Viewer.PlusTypes[i + add].text = setPlusType(arr[0]);
						Viewer.PlusNums[i + add].text  = "+" + arr[1];
						break;
					
					case 5 :
						Viewer.PlusTypes[i + add].text = setPlusType(arr[0]);
						Viewer.PlusNums[i + add].text  = "+" + arr[1];
						break;
					
					case 6 :
						Viewer.PlusTypes[i + add].text = setPlusType(arr[0]);
						int x = int.Parse(arr[1]) / 100;
						Viewer.PlusNums[i + add].text  = "+" + x.ToString();
						break;
					
					case 7 :
						Viewer.PlusTypes[i + add].text = setPlusType(arr[0]);
						int y = int.Parse(arr[1]) / 100;
						Viewer.PlusNums[i + add].text  = "+" + y.ToString();
						break;
					
					case 8 :
						Viewer.PlusTypes[i + add].text = setPlusType(arr[0]);
						int z = int.Parse(arr[1]) / 100;
						Viewer.PlusNums[i + add].text  = "+" + z.ToString();
						break;
					
					case 9 :
						Viewer.PlusTypes[i + add].text = setPlusType(arr[0]);
						Viewer.PlusNums[i + add].text  = "+" + arr[1];
						break;
				}
			}
		}
		qr.Release();
		
		string leftId 	= info["prev_destiny_id"];
		string rightId 	= info["next_destiny_id"];
		
		if (leftId != "0")
		{
			str = "SELECT * FROM sg_destiny where id=" + leftId;
			qr = new SQLiteQuery(_root.ConnDBInc.DB, str);
			while(qr.Step())
			{
				info = qr.GetOneData();
				Viewer.DestinyLeftName.text 	= info["name"];
				if (Viewer.LeftDestinyName.text.Equals(_root.getLanguageByCode(10104)))
				{
					Viewer.LeftDestinyName.text = info["name"];
				}
			}
			qr.Release();
		}
		else
		{
			Viewer.DestinyLeft.active = false;
		}
		
		
		if (rightId != "0")
		{
			str = "SELECT * FROM sg_destiny where id=" + rightId;
			qr = new SQLiteQuery(_root.ConnDBInc.DB, str);
			while(qr.Step())
			{
				info = qr.GetOneData();
				Viewer.DestinyRightName.text 	= info["name"];
				if (Viewer.RightDestinyName.text.Equals(_root.getLanguageByCode(10104)))
				{
					Viewer.RightDestinyName.text = info["name"];
				}
			}
			qr.Release();
			
			// The row whose id is rightId + 1 supplies leftName, the name shown after the
			// animation; it is taken only when nameChangeCount is 0.
			str = "SELECT * FROM sg_destiny where id=" + (int.Parse(rightId) + 1);
			qr = new SQLiteQuery(_root.ConnDBInc.DB, str);
			while(qr.Step())
			{
				info = qr.GetOneData();
				if (nameChangeCount == 0)
				{
					leftName = info["name"];
					nameChangeCount++;
				}
			}
			qr.Release();
		}
		else
		{
			Viewer.DestinyRight.active = false;
		}
		
		comeCount ++;
		
		// Hides the left animated copy for every id except 240, and hides the right one for id
		// 240.
		if (id == 1)
		{
			Viewer.LeftDestinyT.active = false;
		}
		else if (id == 240)
		{
			Viewer.RightDestinyT.active = false;
		}
		else
		{
			Viewer.LeftDestinyT.active = false;
		}
		
		// Counts down to 77 or 204 inclusive: id 70 shows 77 - 70 + 1 = 8 in slot 0, id 100 shows
		// 204 - 100 + 1 = 105 in slot 1, and ids above 204 hide both.
		if (id <= 77)
		{
			Viewer.DestinyUpgrade[0].active = true;
			Viewer.DestinyUpgrade[1].active = false;
			Viewer.NeededDestinyNum[0].text = (77 - id + 1).ToString();
		}
		else if (id <= 204)
		{
			Viewer.DestinyUpgrade[0].active = false;
			Viewer.DestinyUpgrade[1].active = true;
			Viewer.NeededDestinyNum[1].text = (204 - id + 1).ToString();
		}
		else
		{
			Viewer.DestinyUpgrade[0].active = false;
			Viewer.DestinyUpgrade[1].active = false;
		}
	}
	
	/// <summary>
	/// Each entry is a [type, value] pair written to one bonus label: 1 Life, 4 PhysicalArmor, 5
	/// MagicArmor, 6 Tongshuai, 7 Wuli, 8 Zhili, 9 Attack; types 6 to 8 use integer division by
	/// 100.
	/// </summary>
	public void setBottomInfo(JSONNode plus)
	{
		int len = plus.Count;
		for (int i = 0; i < len; ++ i) 
		{
			JSONNode item = plus[i];
			int it = item[0].AsInt;
			switch (it)
			{
				case 1 :
					Viewer.Life.text = "+" + item[1];
					break;
				
				case 4 :
					Viewer.PhysicalArmor.text = "+" + item[1];
					break;
				
				case 5 :
					Viewer.MagicArmor.text = "+" + item[1];
					break;
				
				case 6 :
					int x = item[1].AsInt / 100;
					Viewer.Tongshuai.text = "+" + x.ToString();
					break;
				
				case 7 :
					int y = item[1].AsInt / 100;
					Viewer.Wuli.text = "+" + y.ToString();
					break;
				
				case 8 :
					int z = item[1].AsInt / 100;
					Viewer.Zhili.text = "+" + z.ToString();
					break;
				
				case 9 :
					Viewer.Attack.text = "+" + item[1];
					break;
			}
		}
	}
	
	/// <summary>
	/// Maps an ability type code to its language text; any code other than 1 or 4 to 9 returns
	/// null.
	/// </summary>
	private string setPlusType(string num)
	{
		string type = null;
		switch (num)
		{
			case "1":
				type = _root.getLanguageByCode(10105);
				break;
			case "4":
				type = _root.getLanguageByCode(10106);
				break;
			case "5":
				type = _root.getLanguageByCode(10107);
				break;
			case "6":
				type = _root.getLanguageByCode(10108);
				break;
			case "7":
				type = _root.getLanguageByCode(10109);
				break;
			case "8":
				type = _root.getLanguageByCode(10110);
				break;
			case "9":
				type = _root.getLanguageByCode(10111);
				break;
		}
		
		return type;
	}
	
	/// <summary>
	/// Puts the animated copies back on the static nodes, copies the static names into them,
	/// restores colours and font sizes, stops the tweens and turns the middle collider back on so
	/// the next click is accepted.
	/// </summary>
	public void resetShowDestinyView()
	{
		Viewer.LeftDestinyT.position = Viewer.DestinyLeft.position;
		(Viewer.LeftDestinyT.GetComponent("UISprite") as UISprite).spriteName = "tianming_" + colorType;
		(Viewer.LeftDestinyT.GetComponent("UISprite") as UISprite).color = new Color(1,1,1,1);
		Viewer.MiddleDestinyName.transform.active = true;
		Viewer.LeftDestinyName.fontSize = 24;
		Viewer.LeftDestinyName.text = Viewer.DestinyLeftName.text;
		
		Viewer.MiddleDestinyT.position = Viewer.DestinyMiddle.position;
		Viewer.MiddleDestinyT.localScale = new Vector3(1,1,1);
		(Viewer.MiddleDestinyT.GetComponent("UISprite") as UISprite).color = new Color(0,0,1,1);
		Viewer.MiddleDestinyName.fontSize = 30;
		Viewer.MiddleDestinyName.text = Viewer.DestinyMiddleName.text;
		
		Viewer.Text.text = Viewer.DestinyMiddleName.text;
		Viewer.Text.transform.position = Viewer.DestinyMiddleName.transform.position;
		Viewer.Text.transform.localScale = new Vector3(1,1,1);
		
		Viewer.RightDestinyT.position = Viewer.DestinyRight.position;
		(Viewer.RightDestinyT.GetComponent("UISprite") as UISprite).color = new Color(0,0,1,1);
		Viewer.RightDestinyName.fontSize = 24;
		Viewer.RightDestinyName.text = Viewer.DestinyRightName.text;
		
		(Viewer.MiddleDestinyT.GetComponent("TweenTransform") as TweenTransform).enabled = false;
		(Viewer.Text.transform.GetComponent("TweenTransform") as TweenTransform).enabled = false;
		(Viewer.RightDestinyT.GetComponent("TweenTransform") as TweenTransform).enabled = false;
		(Viewer.RightDestinyName.transform.GetComponent("TweenScale") as TweenScale).enabled = false;
		
		(Viewer.DestinyMiddle.transform.GetComponent("BoxCollider") as BoxCollider).enabled = true;
	}
}
