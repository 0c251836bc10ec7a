/*
 * Logs the name column of every sg_task row through the root's database connection; _root must be
 * set before test runs.
 */
using UnityEngine;

public class SqliteTest
{
	public MainCore _root;
	
	
	public SqliteTest()
	{
	}
	
	public virtual void test()
	{
		string sql = "SELECT * FROM sg_task;";
		
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		
		while (qr.Step())
		{
			Debug.Log(qr.GetString("name"));
		}
		qr.Release();
	}
	
	
}
