/*
 * Row component that shows one talent description in a label and can change its colour.
 */
using UnityEngine;

public class EquipTalentItem : MonoBehaviour {
    public UILabel SkillDesc;

    public void setInfo( string skill ) {
        SkillDesc.text = skill;
    }

    public void setColor( Color color ) {
        SkillDesc.color = color;
    }
}
