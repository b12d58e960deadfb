// Splits a string at any of the delimiter characters; tokens are trimmed and empty ones dropped.
public class StringTokenizer
{
	private string[] m_Tokens;

	public StringTokenizer(string text, string delimiters)
	{
		m_Tokens = text.Split(delimiters.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries);
	}

	public int Count()
	{
		return m_Tokens.Length;
	}

	public string Token(int index)
	{
		return m_Tokens[index];
	}
}
