/*
 * Fills one advice entry: the three labels get their text, then the member string is split on
 * commas. Each numeric hero id with an sg_hero row adds a common icon under HeroIconParent.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class M_AdviceGroupItem : ModelBase
{
	public M_AdviceGroupItem()
	{
	}

	public void init()
	{
	}

	public void setInfo(string member, string desc, string recive, string advice)
	{
		this.Viewer.ContentTips.text = desc;
		this.Viewer.AdviceStars.text = advice;
		this.Viewer.ReciveStars.text = recive;
		this.setIconInfo(member);
	}

	private void setIconInfo(string member)
	{
		// Example: member "12,x,7" yields ids 12 and 7, and "x" is skipped; an id with no table
		// row adds no icon.
		string[] array = member.Split(new char[]
		{
			","[0]
		});
		int num = array.Length;
		for (int i = 0; i < num; i++)
		{
			int heroId;
			if (!int.TryParse(array[i], out heroId))
			{
				continue;
			}
			string sql = "SELECT * FROM sg_hero WHERE id = " + heroId;
			SQLiteQuery sqliteQuery = new SQLiteQuery(this._root.ConnDBInc.DB, sql);
			if (sqliteQuery.Step())
			{
				JSONNode oneData = sqliteQuery.GetOneData();
				Transform transform = UnityEngine.Object.Instantiate(this.Viewer.HeroItem) as Transform;
				transform.parent = this.Viewer.HeroIconParent;
				transform.localScale = Vector3.one;
				C_CommonIcon c_CommonIcon = new C_CommonIcon();
				c_CommonIcon.Build(transform.gameObject, base.transform);
				// The hero's stars pick the background sprite and are passed on with its color,
				// head picture, name and full row.
				int stars = oneData["stars"].AsInt;
				string equipIconBgSprite = HeroUtil.getEquipIconBgSprite(stars);
				c_CommonIcon.Modeler.setUIInfo(4, oneData["color"].AsInt, oneData["headpic"], equipIconBgSprite, stars, oneData["name"], string.Empty, oneData);
			}
			// Release runs whether or not a row was found.
			sqliteQuery.Release();
		}
	}

	public V_AdviceGroupItem Viewer;

	public C_AdviceGroupItem Controler;
}
