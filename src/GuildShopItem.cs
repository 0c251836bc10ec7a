/*
 * Displays one guild shop entry with its reward icon and coloured name, optional discount badge,
 * price, level requirement and remaining purchases, and sends an exchange request for its id when
 * bought. init must run before initData, which reads _root; _type 2 takes a separate pricing and
 * level path.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class GuildShopItem : MonoBehaviour 
{
    public UILabel CanBuyNum;   
    public UILabel NeedLevel;   
    public MVCEventTrigger BuyBtn;
    public UILabel ItemName;
    public UILabel CostDevote;
    public UILabel CostGold;
    public Transform IconItem;
    public UISprite DiscountPic;
    public Transform GoldCostObj;
    public GameObject DevoteCostObj;
    public UILabel OriginalCost;
    public UILabel CurrentCost;
    public UILabel RemainNum;
    /// <summary>
    /// Indexed by rebate minus one, so rebates 1 to 9 map to d1 to d9.
    /// </summary>
    string[] discountName = new string[]{"d1","d2","d3","d4","d5","d6","d7","d8","d9"};

    MainCore _root;
    string id;
	public void init(MainCore root)
	{
		_root = root;
        BuyBtn.onClick.Add(new EventDelegate(this, "on_buy_click"));
	}

    public void initData(JSONNode _data, int _type)
    {
        id = _data["id"];
        var icon = new C_CommonIcon();
		icon.Build (IconItem.gameObject, transform);
        icon.Modeler.setRewardInfo(_data["rewarddata"]);
        if (_data["rebate"].AsInt > 0)
        {
            DiscountPic.gameObject.SetActive(true);
            DiscountPic.spriteName = discountName[_data["rebate"].AsInt - 1];
        }
        // rewarddata is split on '|': a first field of 3 looks the second up as goods, 4 as a
        // hero, and any other type leaves color at 0.
        string[] split = _data["rewarddata"].Value.Split('|');
        int color = 0;
        if (split[0] == "3")
        {
            Goods temp = _root.BagDataInc.LoadSampleById(split[1]);
            color = temp.getColor();
        }
        else if (split[0] == "4")
        {
            Hero temp = _root.heroService.LoadSampleById(split[1]);
            color = temp.getColor();
        }

        ItemName.text = _data["name"].Value;
        ItemName.color = HeroUtil.getTextColorBgStar2(color);

        // 设置价格
        if (_type == 2)
        {
        // 做假处理了
            int discount = _data["rebate"].AsInt;
            int cost = int.Parse(_data["consume_item_id"].Value.Split('|')[2]);
            CurrentCost.text = cost.ToString();
            // The original price is rebuilt from the paid price and the rebate in tenths with
            // integer division: cost 80 at rebate 8 shows 100, cost 50 at rebate 3 shows 166.
            OriginalCost.text = (discount > 0 ? cost * 10 / discount : cost).ToString();
            RemainNum.text = string.Format(_root.getLanguageByCode(3694), _data["remainnums"].Value);
        }
        else
        {
            // Otherwise worth and consume_item_id decide which cost blocks show; with both
            // missing, neither appears.
            string worth = _data["worth"].Value;
        string consumeItem = _data["consume_item_id"].Value;
        if (worth != "0" && consumeItem != string.Empty)
        {
            DevoteCostObj.SetActive(true);
            GoldCostObj.gameObject.SetActive(true);
            CostDevote.text = worth;
            CostGold.text = consumeItem.Split('|')[2];
        }
        else if (worth != "0" && consumeItem == string.Empty)
        {
            DevoteCostObj.SetActive(true);
            CostDevote.text = worth;
        }
        else if (worth == "0" && consumeItem != string.Empty)
        {
            GoldCostObj.gameObject.SetActive(true);
            // When gold is the only cost it is shifted to a fixed position.
            GoldCostObj.localPosition = new Vector3(-19, -17, 0);
            CostGold.text = consumeItem.Split('|')[2];
        }
        }

        int storelevel = _root.GuildInfo["teaminfo"]["storelevel"].AsInt;
        // Type 2 always shows the level requirement; other types show it only when the guild store
        // level is below it, e.g. store level 3 against needlevel 5.
        if (_type == 2)
        {
        NeedLevel.text = _root.getLanguageByCode(10218) + _data["needlevel"].Value + _root.getLanguageByCode(10219);
        NeedLevel.gameObject.SetActive(true);
        }
        else
        {
        int needlevel = _data["needlevel"].AsInt;
            if (storelevel < needlevel)
            {
                NeedLevel.text = _root.getLanguageByCode(10218) + needlevel + _root.getLanguageByCode(10219);
                NeedLevel.gameObject.SetActive(true);
            }
        }

        // Remaining purchases are max minus bought, e.g. 5 and 2 give 3; the row is greyed only
        // when this is exactly 0.
        int tempNum = _data["maxbuynums"].AsInt - _data["buynums"].AsInt;
        CanBuyNum.text = _root.getLanguageByCode(10006).Replace("$X$", tempNum.ToString());

	    if (tempNum == 0)
	    {
	        this.GetComponent<GrayColor>().ChangeGrey();
	    }
    }

    private void on_buy_click()
    {
		// The purchase goes through the C_GuildShop model using the id saved by initData.
		var model = _root.MVCManagerInc.get_model("C_GuildShop") as M_GuildShop;
        model.sendCodeExchange(id);
    }

    public void destroy()
    {
        Destroy(gameObject);
    }
}
