// Stands for the SQLiteKit plug-in's SQLiteQuery (with the project's GetOneData/GetAllData): a prepared statement stepped row by row.
using System;
using System.Globalization;
using SimpleJSON;
using SQLitePCL;

public class SQLiteQuery
{
	sqlite3_stmt stmt;
	int bindIndex;
	bool onRow, stepped;

	public SQLiteQuery(SQLiteDB sqliteDb, string query)
	{
		if (raw.sqlite3_prepare_v2(sqliteDb.Connection.Handle, query, out stmt) != raw.SQLITE_OK)
			throw new Exception("SQLite: " + raw.sqlite3_errmsg(sqliteDb.Connection.Handle).utf8_to_string() + " in " + query);
	}

	public void Bind(string str)
	{
		raw.sqlite3_bind_text(stmt, ++bindIndex, str);
	}

	public bool Step()
	{
		stepped = true;
		onRow = raw.sqlite3_step(stmt) == raw.SQLITE_ROW;
		return onRow;
	}

	int Column(string field)
	{
		int n = raw.sqlite3_column_count(stmt);
		for (int i = 0; i < n; i++)
			if (raw.sqlite3_column_name(stmt, i).utf8_to_string() == field)
				return i;
		throw new Exception("SQLite: no column " + field);
	}

	// Every value as text; a REAL holding a whole number prints without ".0".
	string Text(int i)
	{
		switch (raw.sqlite3_column_type(stmt, i))
		{
		case raw.SQLITE_NULL:
			return string.Empty;
		case raw.SQLITE_FLOAT:
			double d = raw.sqlite3_column_double(stmt, i);
			return d == Math.Floor(d) && Math.Abs(d) < 1e15 ? ((long)d).ToString() : d.ToString(CultureInfo.InvariantCulture);
		default:
			return raw.sqlite3_column_text(stmt, i).utf8_to_string();
		}
	}

	public string GetString(string field)
	{
		return Text(Column(field));
	}

	public int GetInteger(string field)
	{
		return raw.sqlite3_column_int(stmt, Column(field));
	}

	public JSONNode GetOneData()
	{
		var row = new JSONClass();
		int n = raw.sqlite3_column_count(stmt);
		for (int i = 0; i < n; i++)
			row[raw.sqlite3_column_name(stmt, i).utf8_to_string()] = new JSONData(Text(i));
		return row;
	}

	// The current row (stepping first when none is current) and every row after it.
	public JSONArray GetAllData()
	{
		var all = new JSONArray();
		if (!stepped)
			Step();
		while (onRow)
		{
			all.Add(GetOneData());
			Step();
		}
		return all;
	}

	public void Release()
	{
		if (stmt != null)
			stmt.Dispose();
		stmt = null;
	}
}
