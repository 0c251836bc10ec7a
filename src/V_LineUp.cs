/*
 * Holds the scene references of the lineup screen, including its six hero slots and the shared
 * panel that dragged cards move under.
 */
using UnityEngine;

public class V_LineUp : MonoBehaviour {
  
	public MVCEventTrigger CloseBtn;
	public Transform LineupDragItem;
	public Transform[] HeroLineupObj; //阵容位置（1-6号英雄位置）
	public Transform DragParentPanel;
    public UISprite Bg;
	public GameObject SquadBg;//若是推图阵型则无
	public GameObject CopyBg;//若是推图阵型则有
	
	public V_LineUp(){

	}
	
}
