using System.Collections.Generic;
using System.Text;

/// <summary>
/// Splits a battle script into words: blanks separate words, ";" is a word of its own, "//" starts
/// a comment to the end of the line, and a "quoted text" is one word without its quotes.
/// </summary>
public class FightLexer
{
	public List<string> Words = new List<string>();
	
	public virtual void run( string _in_str )
	{
		Words = new List<string>();
		StringBuilder word = new StringBuilder();
		int i = 0;
		while( i < _in_str.Length )
		{
			char c = _in_str[i];
			if( c == '"' )
			{
				int end = _in_str.IndexOf('"', i + 1);
				if( end == -1 ) end = _in_str.Length;
				flush( word );
				Words.Add( _in_str.Substring( i + 1, end - i - 1 ) );
				i = end + 1;
				continue;
			}
			if( c == '/' && i + 1 < _in_str.Length && _in_str[i + 1] == '/' )
			{
				flush( word );
				int end = _in_str.IndexOf('\n', i);
				i = end == -1 ? _in_str.Length : end;
				continue;
			}
			if( char.IsWhiteSpace( c ) || c == ';' )
			{
				flush( word );
				if( c == ';' ) Words.Add(";");
			}
			else
			{
				word.Append( c );
			}
			i++;
		}
		flush( word );
	}
	
	private void flush( StringBuilder word )
	{
		if( word.Length > 0 )
		{
			Words.Add( word.ToString() );
			word.Length = 0;
		}
	}
}
