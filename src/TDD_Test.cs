/*
 * Holds test routines for building a battle, adding a fight card, replaying a battle story or
 * file, and checking JSON null values. run calls only test_battle_file. _root is read only by
 * test_addcard, so the other routines work without it.
 */
using UnityEngine;

public class TDD_Test :MonoBehaviour
{
	public MainCore _root;
	
	public TDD_Test()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void run()
	{
		test_battle_file();
	}
	
	public virtual void test_addbattle()
	{
		C_Battle _C_TestBattle = new C_Battle();
		_C_TestBattle.Build();
	}
	
	public virtual void test_addcard()
	{
		_root.MVCManagerInc.add_control("C_FightCard",new C_FightCard());
		M_FightCard _Card = _root.MVCManagerInc.get_model("C_FightCard") as M_FightCard;
		
		_Card.change_head("bin_jinweijun");
	}
	
	public virtual void test_battle_story()
	{
		C_Battle _C_TestBattle = new C_Battle();
		_C_TestBattle.Build();
		_C_TestBattle.Modeler.story_in("140");
	}
	
	public virtual void test_battle_file()
	{
		C_Battle _C_TestBattle = new C_Battle();
		_C_TestBattle.Build();
		
		SaveLoad.Load("BattleTest.txt");
		// V_BackGround must exist in the scene; if Find returns null, this line throws.
		GameObject.Find("V_BackGround").active = false;
		// The battle data comes from the shared SaveLoad.str after the Load call.
		_C_TestBattle.Modeler.file_in(SaveLoad.str);
		
	}
	
	public virtual void test_json()
	{
		var _JsonText = "{}";
		var _JsonData = SimpleJSON.JSONNode.Parse(_JsonText);
		
		Debug.Log(_JsonData["A"]);
		Debug.Log(json_is_null(_JsonData["A"]));
	}
	
	private bool json_is_null(SimpleJSON.JSONNode jsonData)
	{
		bool ret = false;
		// A node counts as null only when its runtime class name is JSONData and its serialized
		// text is the quoted word null; any other node type returns false.
		if (jsonData.GetType().Name == "JSONData" && jsonData.ToString() == "\"null\"")
		{
			return true;
		}
		return ret;
	}
}
