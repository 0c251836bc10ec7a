/*
 * Fills one copy entry. setInfo loads its textures, names and open state and mirrors the layout
 * for odd indices, and on_click asks the open M_PointDrop panel to enter a copy.
 */
using UnityEngine;
using SimpleJSON;

public class M_PointDropItem : ModelBase
{
    public V_PointDropItem Viewer;
    public C_PointDropItem Controler;

    /// <summary>
    /// -1 marks a locked entry; any other value is passed to point_click as the copy id.
    /// </summary>
    private int isOpen;

    public void init()
    {
        Viewer.BgClick.onClick.Add(new EventDelegate(this,"on_click", new EventData(this, null)));
    }

    public void setInfo(JSONNode _copyInfo, string _pointName, int _isOpen, int _index)
    {
        isOpen = _isOpen;

        SceneConfig sceneConfigInc = SceneConfig.instance();

        // Both textures are loaded under the PointDrop key, which M_PointDrop.Destroy releases.
        Viewer.Bg.mainTexture = sceneConfigInc.LoadTexture("NormalCopyBg/" + _copyInfo["image"].Value, "PointDrop");
        Viewer.Bg.MakePixelPerfect();
        Viewer.Icon.mainTexture = sceneConfigInc.LoadTexture("DialogHead/" + _copyInfo["icon"].Value, "PointDrop");
        Viewer.Icon.MakePixelPerfect();
        Viewer.Name.text = _copyInfo["name"];
        Viewer.PointName.text = _root.getLanguageByCode(10572) + _pointName;
        if (isOpen != -1)
        {
            Viewer.OpenTips.gameObject.SetActive(false);
        }
        else
        {
            Viewer.Gray.ChangeGrey();
            // A locked entry names its previous copy from sg_copy after text 10001; if no row
            // matches, the tip keeps its prefab text.
            string sql = "SELECT * FROM sg_copy WHERE id = " + _copyInfo["prev_copy_id"].AsInt;
            SQLiteQuery sqlite = new SQLiteQuery(_root.ConnDBInc.DB, sql);
            if (sqlite.Step())
            {
                Viewer.OpenTips.text = _root.getLanguageByCode(10001) + sqlite.GetString("name");
            }
            sqlite.Release();
            Viewer.EnterTips.SetActive(false);
        }

        // Odd indices use a mirrored layout: the icon moves right, the labels move left and the
        // name background turns 180 degrees about Y. Indices 1 and 3 mirror, 0 and 2 keep the
        // prefab layout, and a negative odd index gives -1 and does not mirror.
        if (_index % 2 == 1)
        {
            Viewer.Icon.transform.localPosition = new Vector3(200, 13, 0);
            Viewer.Name.transform.localPosition = new Vector3(-60, 50, 0);
            Viewer.PointName.transform.localPosition = new Vector3(-65, -5, 0);
            Viewer.OpenTips.transform.localPosition = new Vector3(-65, -62, 0);
            Viewer.EnterTips.transform.localPosition = new Vector3(-65, -62, 0);
            Viewer.NameBg.localEulerAngles = new Vector3(0, 180, 0);
        }
    }

    public void on_click(EventData e)
    {
        if (isOpen != -1)
        {
            M_PointDrop mpd = _root.MVCManagerInc.get_model("C_PointDrop") as M_PointDrop;
            if (mpd != null)
            {
                // Sends the stored value as the copy id, with point 1.
                mpd.point_click(isOpen, 1);
            }
        }
    }
}
