using System.Globalization;

// A value of the static Config: set as an int or a string, read as either.
public abstract class MultitypeProperty
{
	public abstract int GetInt();
	public abstract string GetString();
}

public class MultitypePropertyInt : MultitypeProperty
{
	private int m_Value;

	public MultitypePropertyInt(int value)
	{
		m_Value = value;
	}

	public override int GetInt()
	{
		return m_Value;
	}

	public override string GetString()
	{
		return m_Value.ToString(CultureInfo.InvariantCulture);
	}
}

public class MultitypePropertyString : MultitypeProperty
{
	private string m_Value;

	public MultitypePropertyString(string value)
	{
		m_Value = value;
	}

	public override int GetInt()
	{
		int i;
		return int.TryParse(m_Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
	}

	public override string GetString()
	{
		return m_Value;
	}
}
