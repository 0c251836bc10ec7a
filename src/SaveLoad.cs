/*
 * Save and Load without arguments forward to their overloads with fixed file names; str is one
 * static string shared by all callers.
 */
using UnityEngine;

public static class SaveLoad
{
	public static  string str = string.Empty;
    public static void Save()
    {
  		Save("Battle.txt");
    }
 
    public static void Save(string fileName)
    {
    }
    public static void Load()
    {
		Load("Input.txt");
    }
    public static void Load(string _str)
    {
    }
}
