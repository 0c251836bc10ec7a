/*
 * Holds one JSON node set by setData and reads its id and name without null checks.
 */
using UnityEngine;

public class Skill
{
	private SimpleJSON.JSONNode data = null;
	
	public Skill()
	{
		
	}
	
	public string getId()
	{
		return (string) data["id"];
	}
	
	public string getName()
	{
		return (string) data["name"];
	}
	
	public void setData(SimpleJSON.JSONNode _data)
	{
		data = _data;
	}
}
