// Stands for the SQLiteKit plug-in's SQLiteDB: a database opened from bytes, kept in memory (Microsoft.Data.Sqlite).
using System.IO;
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
	public SqliteConnection Connection;

	public void OpenStream(string name, Stream io)
	{
		var bytes = new MemoryStream();
		io.Position = 0;
		io.CopyTo(bytes);
		string tmp = Path.GetTempFileName();
		File.WriteAllBytes(tmp, bytes.ToArray());
		try
		{
			using (var file = new SqliteConnection("Data Source=" + tmp + ";Mode=ReadOnly;Pooling=False"))
			{
				file.Open();
				Connection = new SqliteConnection("Data Source=:memory:");
				Connection.Open();
				file.BackupDatabase(Connection);
			}
		}
		finally
		{
			File.Delete(tmp);
		}
	}

	public void Close()
	{
		if (Connection != null)
			Connection.Close();
		Connection = null;
	}
}
