/*
 * Writes the levels gained into the label and activates exactly one of the lucky and unlucky
 * objects.
 */
using UnityEngine;

public class EquipStrengthSuccess : MonoBehaviour {

	public UILabel upLevel;
	public GameObject LuckObj;
	public GameObject UnLuckObj;
	
	public void init(int levelUp, bool lucky){
		upLevel.text = levelUp.ToString();
		if(lucky){
			LuckObj.SetActive(true);
			UnLuckObj.SetActive(false);
		}else{
			LuckObj.SetActive(false);
			UnLuckObj.SetActive(true);
		}
	}
	
}
