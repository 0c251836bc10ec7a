/*
 * Fills one chapter point icon from its JSON entry and keeps its index, which on_icon_click sends
 * to C_CopyPoint as "pointClick".
 */
using UnityEngine;

public class M_Point : ModelBase 
{
		public V_Point Viewer;
		public C_Point Controler;
		
		private int index;
		
		public void init()
		{
				Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_icon_click", new EventData(this, null)));
		}

		public void setInfo(SimpleJSON.JSONNode info, int _index)
		{
			index = _index;

			Viewer.Name.text = (string)info["name"];
			Viewer.Icon.spriteName = info["headicon"].Value;

			int maxfight = info["maxfight"].AsInt;
			// maxfight 5 and 10 mark boss points: both resize the background, show the boss tag
			// and lower the star grid, and differ only in the background sprite.
			if (maxfight == 5)
			{
				Viewer.Bg.spriteName = "props_8";
				setIconBg();

				Viewer.BossTag.SetActive(true);
				Viewer.Grid.transform.localPosition = new Vector3(0, -70, 0);
			}
			else if (maxfight == 10)
			{
				Viewer.Bg.spriteName = "props_5";
				setIconBg();
				Viewer.Grid.transform.localPosition = new Vector3(0, -70, 0);
				Viewer.BossTag.SetActive(true);
			}

			int passTime = info["passtimes"].AsArray.Count;

			for (int i = 0; i < 3; i++)
			{
				if (info["winstar" + i].AsInt == 1)
				{
					Viewer.Stars[i].gameObject.SetActive(true);

					// A star is shown for each difficulty flagged by winstar, and it turns white
					// only when that difficulty index is below the passtimes count.
					if (passTime > i)
					{
						Viewer.Stars[i].color = Color.white;
					}
				}
			}

			bool hasNewPoint = (info["passtime"].AsInt == 0);
			Viewer.NewPointEffect.SetActive(hasNewPoint);
			Viewer.Grid.Reposition();
		}

		public void setIndex(int mIndex)
		{
			index = mIndex;
		}
		
	public void on_icon_click(EventData e)
	{
			_root.MVCManagerInc.send("C_CopyPoint", "pointClick", index);
	}
	
		private void setIconBg()
		{
			Viewer.Bg.transform.localPosition = new Vector3(0, 11.5f, 0);
			Viewer.Bg.width = 110;
		}
}
