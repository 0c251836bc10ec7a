/*
 * Holds the UI references of one hero entry in a selection list: a check toggle, icon sprites,
 * detail labels, star objects, a nation sprite and coin and exp objects.
 */
using UnityEngine;

public class V_HeroSelectItem : MonoBehaviour 
{
	public UIToggle Check;
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Name;
	public UILabel Level;
	public UILabel Quality;
	public UILabel Price;
	
	public GameObject[] StarObjs;
	
	public UISprite Nation;
	
	public GameObject coinObj;
	public GameObject expObj;
}
