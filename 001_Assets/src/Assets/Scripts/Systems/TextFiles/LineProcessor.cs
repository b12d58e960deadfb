// Receives what FileParser reads from a text file: one call per `key = value` line.
public class LineProcessor
{
	public virtual bool ProcessFloat(string key, float number)
	{
		return false;
	}

	public virtual bool ProcessString(string key, string s)
	{
		return false;
	}
}
