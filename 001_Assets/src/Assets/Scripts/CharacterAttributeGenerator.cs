/*
 * Builds a random character profile into a GirlAttribTmp from Config entries, stored PlayerPrefs
 * preferences and enabled cheats. Generate runs the steps in a fixed order because later steps
 * read earlier results. The ethnic group feeds the name pick, the dialogue type mask feeds the
 * mesh exclusion checks, and the chosen body part indices pick the clothes colour rows. Mesh
 * exclusion rules are parsed from Config once and cached in a static array shared by every
 * instance.
 */
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class CharacterAttributeGenerator
{
  [NonSerialized]
  private static Array s_ExclusionRules;

	public virtual void Generate(GirlAttribTmp girl)
	{
		GenerateEthnicTraits(girl);
        GenerateDialogueType(girl);
		GenerateBodyParts(girl);
        GenerateName(girl);
		GenerateRGBValues(girl);
		GenerateHiddenAttributes(girl);
		GeneratePersonalityAttributes(girl);
	}

	public virtual void GenerateDialogueType(GirlAttribTmp girl)
  {
    int DialogueMask = DialogueType.Mask_Average;
    int index = DialogueType.GenerateRandom();
		// Stored preference: 0, 1 and 2 force the types listed below (0 and 2 by coin flip), while
		// 3 or any other value keeps the GenerateRandom pick.
		int PersonalityType = PlayerPrefs.GetInt("GTA_PersonalityType");
		switch (PersonalityType)
		{
			case 0:
				if (UnityEngine.Random.value > 0.5f)
					index = DialogueType.Index_Diva;
				else
					index = DialogueType.Index_Alpha;
				break;
			case 1:
				index = DialogueType.Index_Ghetto;
				break;
			case 2:
				if (UnityEngine.Random.value > 0.5f)
					index = DialogueType.Index_Hippie;
				else
					index = DialogueType.Index_PrudeGeek;
				break;
			case 3:
				break;
		}
		
		// Cheat overrides are checked in sequence, so when several are enabled the last enabled
		// one in this list wins.
		if (Cheats.IsCheatEnabled("GreenPeace"))
			index = DialogueType.Index_Hippie;
		if (Cheats.IsCheatEnabled("LilWeezy"))
			index = DialogueType.Index_Ghetto;
		if (Cheats.IsCheatEnabled("MrMoneyBags"))
			index = DialogueType.Index_Diva;
		if (Cheats.IsCheatEnabled("FamilyMan"))
			index = DialogueType.Index_PrudeGeek;
		if (Cheats.IsCheatEnabled("IdiotServant"))
			index = DialogueType.Index_Alpha;

    // The mask keeps the average bits and ORs in the chosen type's bit; the index is masked to
    // 0–31 so the shift stays inside an int.
    DialogueMask |= (1 << (index & 31));

    girl.DialogueTypeMask = DialogueMask;
		girl.Likes = GenerateLikesDislikes(girl, index, "Likes_");
		girl.Dislikes = GenerateLikesDislikes(girl, index, "Dislikes_");
	}

	/// <summary>
	/// Reads the comma-separated list at ConfigStr+Type (for example Likes_2) and returns up to two
	/// random trimmed entries joined by ", ". Both draws can hit the same entry, which the
	/// comparison then keeps once, so "a, b, c" may give "b, a" or just "b".
	/// </summary>
	public virtual string GenerateLikesDislikes(GirlAttribTmp girl, int Type, string ConfigStr)
	{
		string ret = Config.GetString(RuntimeServices.op_Addition(ConfigStr, Type));
		StringTokenizer Tokenizer = new StringTokenizer(ret, ",");
		ret = string.Empty;
		for (int t = 0; t < 2; t++)
		{
			int rand = UnityEngine.Random.Range(0, Tokenizer.Count());
			string TrimString = Tokenizer.Token(rand);
			TrimString = TrimString.Trim();
			if (ret != TrimString)
			{
				if (Extensions.get_length(ret) > 0)
					ret = RuntimeServices.op_Addition(ret, ", ");
				ret = RuntimeServices.op_Addition(ret, TrimString);
			}
		}
		return ret;
	}

	/// <summary>
	/// Reads MeshExclusionRule_0, MeshExclusionRule_1 and so on until the first empty entry, so a
	/// gap in the numbering ends the list; the result is cached in s_ExclusionRules.
	/// </summary>
	public virtual Array GetExclusionRules()
	{
		if (CharacterAttributeGenerator.s_ExclusionRules != null)
		{
			return CharacterAttributeGenerator.s_ExclusionRules;
		}
		else
		{
			Array ExclusionRules = new Array();
			for (int ExclusionIdx = 0; true; ExclusionIdx++)
			{
				string Entry = Config.GetString(RuntimeServices.op_Addition("MeshExclusionRule_", ExclusionIdx));
				if (Entry == string.Empty || Extensions.get_length(Entry) == 0)
				{
					break;
				}
				Array ExclusionRule = StringUtils.BreakDownVector(Entry);
				ExclusionRules.Add(ExclusionRule);
			}
			s_ExclusionRules = ExclusionRules;
			return ExclusionRules;
		}
	}

	/// <summary>
	/// Returns false when any rule matches character type, body part and mesh index exactly, and
	/// true otherwise, including when there are no rules.
	/// </summary>
	public virtual bool IsAllowedByExclusionRule(int CharacterType, int BodyPartIndex, int MeshIndex)
	{
		Array arrExclusionRules = GetExclusionRules();
		for (int ExclusionIdx = 0; ExclusionIdx < arrExclusionRules.length; ExclusionIdx++)
		{
			object obj = arrExclusionRules[ExclusionIdx];
			if (!(obj is Array))
			{
				obj = RuntimeServices.Coerce(obj, typeof(Array));
			}
			Array arrExclusionRule = (Array)obj;
			CHK.DO(arrExclusionRule.length == 3, "Invalid mesh exclusion rule!!");
			if (RuntimeServices.EqualityOperator(arrExclusionRule[0], CharacterType) && RuntimeServices.EqualityOperator(arrExclusionRule[1], BodyPartIndex) && RuntimeServices.EqualityOperator(arrExclusionRule[2], MeshIndex))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Picks one mesh index per body part, then copies linked parts. Runs after
	/// GenerateDialogueType because the exclusion check reads DialogueTypeMask.
	/// </summary>
	public virtual void GenerateBodyParts(GirlAttribTmp girl)
	{
		girl.BuildIndex = 0;
		girl.BodyPartIndices.Clear();
		int totalCount = Config.GetInt("BodyPartCount");
		for (int t = 0; t < totalCount; t++)
		{
			int currMax = -1;
			if (Config.GetInt(RuntimeServices.op_Addition("BodyPartUseBuild_", t)) == 1)
			{
				currMax = Config.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("BodyPartCount_", girl.BuildIndex), "_"), t));
			}
			else
			{
				currMax = Config.GetInt(RuntimeServices.op_Addition("BodyPartCount_", t));
			}
			
			// Melnotra caps part 0 at four meshes and forces part 9 to mesh 0.
			if (Game.IsMelnotra())
			{
				if (t == 0 && currMax > 4)
				{
					currMax = 4;
				}
				if (t == 9)
				{
					currMax = 1;
				}
			}

			int current = -1;
			if (totalCount > 0)
			{
				// Redraws until the mesh is not excluded for this character type, so the rules
				// must leave at least one index below currMax allowed for every part.
				do
				{
					current = UnityEngine.Random.Range(0, currMax);
				}
				while (!IsAllowedByExclusionRule(DialogueType.TypeMaskToIndex(girl.DialogueTypeMask) , t, current));
			}

			girl.BodyPartIndices.Add(current);
		}

		// Second pass over finished choices: a BodyPartLink_4 of 2 overwrites part 2 with part 4's
		// mesh.
		for (int t = 0; t < totalCount; t++)
		{
			int link = Config.GetInt(RuntimeServices.op_Addition("BodyPartLink_", t));
			if (link > -1)
			{
				girl.BodyPartIndices[link] = girl.BodyPartIndices[t];
			}
		}
    }

	/// <summary>
	/// Scalar traits are uniform up to their multiplier (Unfaithful 0–0.4, Bitchy 0–0.25,
	/// EasilyDetached 0–0.05); Jealous is true about one time in five, GoldDigger one in ten.
	/// </summary>
	public virtual void GenerateHiddenAttributes(GirlAttribTmp girl)
	{
		girl.Unfaithful = 0.4f * UnityEngine.Random.value;
		girl.Bitchy = 0.25f * UnityEngine.Random.value;
		girl.EasilyDetached = 0.05f * UnityEngine.Random.value;
		girl.Jealous = UnityEngine.Random.value < 0.2;
		girl.GoldDigger = UnityEngine.Random.value < 0.1;
	}

	/// <summary>
	/// Half the time returns a random 0–4; otherwise the stored value for key s, which PlayerPrefs
	/// returns as 0 when the key is missing.
	/// </summary>
	public virtual int GeneratePersonalityAttribute(string s)
	{
		if (UnityEngine.Random.value <= 0.5f)
		{
			return UnityEngine.Random.Range(0, 5);
		}
		else
		{
			return UnityEngine.PlayerPrefs.GetInt(s);
		}
	}

	public virtual void GeneratePersonalityAttributes(GirlAttribTmp girl)
	{
		girl.Naughty = GeneratePersonalityAttribute("GA_Naughty");
		girl.Funny = GeneratePersonalityAttribute("GA_Funny");
		girl.HealthConscious = GeneratePersonalityAttribute("GA_HealthConscious");
		girl.Affectionate = GeneratePersonalityAttribute("GA_Affectionate");
		girl.Responsible = GeneratePersonalityAttribute("GA_Responsible");
		girl.Smart = GeneratePersonalityAttribute("GA_Smart");
		girl.Caring = GeneratePersonalityAttribute("GA_Caring");
		girl.Affluent = GeneratePersonalityAttribute("GA_Affluent");
		girl.Feminine = GeneratePersonalityAttribute("GA_Feminine");
		girl.Sexy = GeneratePersonalityAttribute("GA_Sexy");
	}

	/// <summary>
	/// Jitters i by up to ±0.72 and rounds the absolute value. For i = 2 the raw value is
	/// 1.28–2.72, giving 1, 2 or 3, and 3 (equal to maxVal) becomes 1; for i = 0 it gives 0 or 1.
	/// </summary>
	public virtual int RandomAttrib(int i, int maxVal)
	{
        int ret = (Mathf.RoundToInt(Mathf.Abs(i + UnityEngine.Random.Range(-0.72f, 0.72f))));
        if (ret == maxVal)
        {
            ret = 1;
        }
		return ret;
	}

	public virtual void GenerateEthnicTraits(GirlAttribTmp girl)
	{
        if (PlayerPrefs.GetInt("GTA_HairColour") == 3)
        {
            girl.HairColor = UnityEngine.Random.Range(0, 3);
        }
        else
        {
            girl.HairColor = RandomAttrib(PlayerPrefs.GetInt("GTA_HairColour"), 3);
        }

        if (PlayerPrefs.GetInt("GTA_Complexion") == 3)
        {
            girl.SkinColor = UnityEngine.Random.Range(0, 3);
        }
        else
        {
            girl.SkinColor = RandomAttrib(PlayerPrefs.GetInt("GTA_Complexion"), 3);
        }

		// Hair 2 always gives group 0; hair 0 with skin 0 flips between groups 0 and 3; skin 2
		// with hair 0 or 1 gives group 1.
		switch (girl.HairColor)
		{
			case 0:
				switch (girl.SkinColor)
				{
					case 0:
						if (UnityEngine.Random.value > 0.5f)
						{
							girl.EthnicGroup = 0;
						}
						else
						{
							girl.EthnicGroup = 3;
						}
						break;
					case 1:
						girl.EthnicGroup = 3;
						break;
					case 2:
						girl.EthnicGroup = 1;
						break;
				}
				break;
			case 1:
				switch (girl.SkinColor)
				{
					case 0:
						girl.EthnicGroup = 2;
						break;
					case 1:
						girl.EthnicGroup = 2;
						break;
					case 2:
						girl.EthnicGroup = 1;
						break;
				}
				break;
			case 2:
				girl.EthnicGroup = 0;
				break;
		}

		// Hair 2 with skin 2 is not kept: one of them is lowered by one at random, while
		// EthnicGroup keeps the value set above.
		if (girl.HairColor == 2 && girl.SkinColor == 2)
		{
			if (UnityEngine.Random.value > 0.5f)
			{
				girl.HairColor -= 1;
			}
			else
			{
				girl.SkinColor -= 1;
			}
		}
	}

	/// <summary>
	/// Hair and skin rows come from their indices; clothes use body part 3's mesh index and lower
	/// clothes part 5's, so GenerateBodyParts must run first.
	/// </summary>
	public virtual void GenerateRGBValues(GirlAttribTmp girl)
	{
		girl.HairColorRGB = CharacterColourSelector.GenerateRandomColour("HairColor", girl.HairColor);
		girl.SkinColorRGB = CharacterColourSelector.GenerateRandomColour("SkinColor", girl.SkinColor);
        if (!Game.IsMelnotra())
		    girl.EyesColorRGB = CharacterColourSelector.GenerateRandomColour("EyesColor", 0);
        else
            girl.EyesColorRGB = new Color(1.0f, 1.0f, 1.0f);

		if (RuntimeServices.EqualityOperator(girl.BodyPartIndices[3], -1))
		{
            Debug.LogError("girl.BodyPartIndices was not initialised!");
		}
		girl.ClothesColorRGB = CharacterColourSelector.GenerateRandomColour("ClothesColor", RuntimeServices.UnboxInt32(girl.BodyPartIndices[3]));
        girl.LowerClothesColorRGB = CharacterColourSelector.GenerateRandomColour("LowerClothesColor", RuntimeServices.UnboxInt32(girl.BodyPartIndices[5]));

        // Drops the cached colour tables; the next colour lookup rebuilds them from Config.
        CharacterColourSelector.ReleaseMemory();
	}

	/// <summary>
	/// Retries NameSelector up to 100 times while it returns an empty string; the group becomes a
	/// one-bit mask, so group 3 becomes 8.
	/// </summary>
	public virtual void GenerateName(GirlAttribTmp girl)
	{
		NameSelector selector = NameSelector.GetInstance();
		int EthnicGroup = 1 << (girl.EthnicGroup & 31);
		girl.Name = string.Empty;
		for (int i = 0; girl.Name == string.Empty && i < 100; i++)
		{
			girl.Name = selector.PickName(EthnicGroup);
            if (girl.Name == string.Empty)
            {
                Debug.Log("Generated empty name?");
            }
		}
	}
}
