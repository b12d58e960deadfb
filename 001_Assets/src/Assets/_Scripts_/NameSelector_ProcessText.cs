using System;
using UnityEngine;

// The other half of NameSelector: reads specific/config/Names, one name a
// line, "name<TAB>mask", the mask's bits being the ethnic groups that may
// carry the name (1 White, 2 Black, 4 Spanish, 8 Asian).
public partial class NameSelector
{
	private bool ProcessText()
	{
		if(m_Txt == null)
		{
			Debug.LogError("Names file specific/config/Names not found");
			return false;
		}
		
		string[] lines = m_Txt.text.Split('\n');
		for(int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].Trim();
			if(line.Length == 0)
				continue;
			
			string[] cells = line.Split('\t');
			int mask = 0;
			if(cells.Length != 2 || !int.TryParse(cells[1].Trim(), out mask))
			{
				Debug.LogError("Names line " + (i + 1) + " is not name<TAB>mask: " + line);
				continue;
			}
			m_Names.Add(new GirlName(cells[0].Trim(), mask));
		}
		return m_Names.length > 0;
	}
}
