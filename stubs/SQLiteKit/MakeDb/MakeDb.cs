// Build tool (stands for no plug-in part): makes StreamingAssets/data.db from data.sql. Usage: MakeDb <data.sql> <data.db>
using System.IO;
using Microsoft.Data.Sqlite;

static class MakeDb
{
	static void Main(string[] args)
	{
		File.Delete(args[1]);
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(args[1])));
		using (var db = new SqliteConnection("Data Source=" + args[1] + ";Pooling=False"))
		{
			db.Open();
			var cmd = db.CreateCommand();
			cmd.CommandText = File.ReadAllText(args[0]);
			cmd.ExecuteNonQuery();
		}
	}
}
