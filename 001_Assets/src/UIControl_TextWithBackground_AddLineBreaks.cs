using System;

// The other half of UIControl_TextWithBackground: wraps a text at
// line_length (m_CharsPerLine) characters, breaking at the last space.
public partial class UIControl_TextWithBackground
{
	public virtual string AddLineBreaks(string text)
	{
		if(text == null)
			return null;
		
		int lineStart = 0;
		int lastSpace = -1;
		for(int i = 0; i < text.Length; i++)
		{
			if(text[i] == '\n')
			{
				lineStart = i + 1;
				lastSpace = -1;
				continue;
			}
			if(text[i] == ' ')
				lastSpace = i;
			if(i - lineStart >= m_CharsPerLine && lastSpace >= lineStart)
			{
				text = setChars(text, lastSpace, "\n");
				lineStart = lastSpace + 1;
				lastSpace = -1;
			}
		}
		return text;
	}
}
