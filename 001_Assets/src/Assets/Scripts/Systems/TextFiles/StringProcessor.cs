// Fills the placeholders of dialogue and activity texts before they are shown: <PlayerName>.
public class StringProcessor
{
	public static string ProcessString(string text)
	{
		if (text == null)
		{
			return null;
		}
		return text.Replace("<PlayerName>", PlayerAttributes.GetFirstName());
	}
}
