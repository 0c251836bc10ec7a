/*
 * Labels, icon and drag component for one fight-order row. Awake fills DragItem from the same
 * GameObject only while it is still null, so an already assigned reference is kept.
 */
using UnityEngine;

public class V_GuildCopyFightSortItem : MonoBehaviour
{
    public UILabel SortValue;
    public UILabel PlayerName;
    public UILabel GuildName;
    public UILabel PlayerFight;
    public UILabel PlayerLevel;
    public UISprite PlayerIcon;

    public GuildCopyFightSortDragOrDropItem DragItem;

    void Awake()
    {
        if (null == DragItem)
        {
            DragItem = gameObject.GetComponent<GuildCopyFightSortDragOrDropItem>();
        }
    }
}
