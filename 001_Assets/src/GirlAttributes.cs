/*
 * Stores and derives the player's girl profile: appearance choices, personality values, mood,
 * score and level, outfits and story flags. Most values go through the typed GirlAttribTmp
 * accessors, while bone mods, mesh indices and spreadsheet flags are written straight to
 * PlayerPrefs. ProcessScoreChange is the main path for progress: it adjusts Score and Mood, calls
 * UpdateLevel, and that calls ComputeTargetLevel and SetLevel, which keeps MaxLevel current. Level
 * thresholds come from optional Config keys "levelpoints_N"; when a key is missing, the previous
 * level's value is reused, starting from 100. ComputeTotalScoreForLevel and ComputeTargetLevel
 * both follow this rule, so their results agree.
 */
using System;
using System.Text;
using UnityEngine;
using Array = UnityScript.Lang.Array;



[System.Serializable]
public class GirlAttributes
{
    /// <summary>
    /// Slot of the two-entry cache written most recently; each new result goes into the other slot,
    /// so the last two distinct levels asked for stay cached.
    /// </summary>
    [System.NonSerialized] public static int    _ComputeTotalScoreForLevelCachedIndex = 0;
    /// <summary>
    /// Slots start null and are created on first lookup; a fresh slot holds level 0 and score 0,
    /// which is also the correct total for level 0.
    /// </summary>
    [System.NonSerialized] public static _ComputeTotalScoreForLevelCacheItem[] _ComputeTotalScoreForLevelCachedResult = new _ComputeTotalScoreForLevelCacheItem[2];
    /// <summary>
    /// Flags are stored under this prefix followed by 0, 1, 2 and so on. Every scan stops at the
    /// first missing index, so the entries must stay contiguous.
    /// </summary>
    [System.NonSerialized] private static string s_SpreadsheetFlagPrefix = "spreadsheetflagprefix_";

    /// <summary>
    /// Sets MaxLevel to 0 before SetLevel(1), so UpdateMaxLevel raises MaxLevel to 1 and a new game
    /// never inherits the old maximum.
    /// </summary>
    public static void InitDefaultDynamic()
    {
        GirlAttributes.SetInt("DoneGreeting", 0);
        GirlAttributes.SetInt("NextMoodChange", 0);
        GirlAttributes.SetInt("Score", 20);
        GirlAttributes.SetInt("Mood", 0);
        GirlAttributes.SetInt("MaxLevel", 0);
        GirlAttributes.SetLevel(1);
        GirlAttributes.SetInt("TotalTurns", 0);
        GirlAttributes.SetInt("OnVacation", 0);

        GirlAttributes.SetFacialMapping(false);
        GirlAttributes.ResetFacialMappingParams();

        GirlAttributes.RemoveIntArray("OwnedOutfits");
        GirlAttributes.ResetAllSpreadsheetFlags();
    }

    /// <summary>
    /// Walks the Config entries custom_bones_setup_0_name, _1_name and so on up to the first gap,
    /// at most 1000. It deletes each matching GD_BoneMod_ key so that GetBoneMod falls back to 50.
    /// </summary>
    public static void ResetBoneMods()
    {
        for (int i = 0; i < 1000; i++)
        {
            if (Config.HasKey("custom_bones_setup_" + i + "_name"))
            {
                string k = "GD_BoneMod_" + Config.GetString("custom_bones_setup_" + i + "_name");
                PlayerPrefs.DeleteKey(k);
            }
            else break;
        }
    }

    public static void ResetFacialMappingParams()
    {
        // Update scale
        string templatePath = PlayerPrefs.GetString("game_facialmappingtexture_path");
        Vector2 imageSize = EtceteraBinding.getImageSize(templatePath);
        // Keeps x at 1 and sets y to width over height, so a 512x256 image gives (1, 2). If either
        // size is zero or negative, the scale is (1, 1).
        SetFacialMappingScale( imageSize.x <= 0 || imageSize.y <= 0 ? Vector2.one : new Vector2(1, 1 / (imageSize.y / imageSize.x)) );
        SetFacialMappingOffset(Vector2.zero);
        SetFacialMappingRotation(0);
    }

    public static void SetFacialMappingOffset(Vector2 offset) { GirlAttributes.SetVector2("FacialMappingOffset", offset); }
    public static Vector2 GetFacialMappingOffset() { return GirlAttributes.GetVector2("FacialMappingOffset"); }
    public static void SetFacialMappingScale(Vector2 scale) { GirlAttributes.SetVector2("FacialMappingScale", scale); }
    public static Vector2 GetFacialMappingScale() { return GirlAttributes.GetVector2("FacialMappingScale"); }
    /// <summary>
    /// The rotation is clamped to the range -25 to 25 before it is stored, so the getter never
    /// returns a value outside that range.
    /// </summary>
    public static void SetFacialMappingRotation(float rotation) { rotation = Mathf.Clamp(rotation, -25, 25); GirlAttributes.SetFloat("FacialMappingRotation", rotation); }
    public static float GetFacialMappingRotation() { return GirlAttributes.GetFloat("FacialMappingRotation"); }
    public static void SetFacialMapping(bool b) { GirlAttributes.SetInt("UseFacialMapping", b ? 1 : 0); }
    public static bool GetFacialMapping() { return GirlAttributes.GetInt("UseFacialMapping") == 1; }

    /// <summary>
    /// The size is stored as a whole percent under the Breasts bone-mod key. Reading gives 0 to 1
    /// (default 50 gives 0.5); writing clamps and truncates, so 0.257 becomes 25.
    /// </summary>
    public static float GetBreastSize() { return PlayerPrefs.GetInt("GD_BoneMod_Breasts", 50) * 0.01f; }
    public static void SetBreastSize(float size) { PlayerPrefs.SetInt("GD_BoneMod_Breasts", (int)(100 * Mathf.Clamp01(size))); }    

    public static bool IsOnVacation() { return GetInt("OnVacation") == 1; }
    public static void SetOnVacation(bool b) { GirlAttributes.SetInt("OnVacation", b ? 1 : 0); }

    public static void UpdateMaxLevel()
    {
        // MaxLevel only ever rises here; a lower level leaves it unchanged.
        if (GetLevel() > GetInt("MaxLevel")) GirlAttributes.SetInt("MaxLevel", GetLevel());
    }
    /// <summary>
    /// Counts a fallen-in-love stat when the level set equals the sheet's maximum level and
    /// MaxLevel has reached it too. A sheet maximum of -1 disables the check.
    /// </summary>
    public static void SetLevel(int l)
    {
        GirlAttributes.SetInt("Level", l);
        UpdateMaxLevel();
        int maxLevel = ActivitySheet.GetMaxLevel();
        if (maxLevel != -1 && l == maxLevel && GetInt("MaxLevel") == maxLevel) Stats.AddGirlFallenInLove();
    }
    public static int GetLevel()
    {
        return GirlAttributes.GetInt("Level");
    }
    public static bool CanResumeGame()
    {
        // A game can be resumed only with a non-empty name and a score of zero or more. Reset
        // clears the name, which is enough to make this false.
        bool canResume = (GirlAttributes.GetString("Name").Length > 0);
        if (canResume)
            canResume = GirlAttributes.GetInt("Score") >= 0;
        return canResume;
    }
    public static void Reset()
    {
        GirlAttributes.SetString("Name", string.Empty);
        ActivitySheet.Instance().ResetCounters();
    }
    public static int GetMeshIndex(int bodyPartIndex)
    {
        return PlayerPrefs.GetInt("GD_BodyPartIndices_" + bodyPartIndex);
    }
    public static void SetMeshIndex(int bodyPartIndex, int meshIndex)
    {
        PlayerPrefs.SetInt("GD_BodyPartIndices_" + bodyPartIndex, meshIndex);
    }
    public static int GetBoneMod(string modName)
    {
        return PlayerPrefs.GetInt("GD_BoneMod_" + modName, 50); // 50% is default
    }
    public static void SetBoneMod(int selection, string modName)
    {
        PlayerPrefs.SetInt("GD_BoneMod_" + modName, selection);
    }

    /// <summary>
    /// True only when every bit of Type is in the mask; a Type of 0 always passes.
    /// </summary>
    public static bool HasDialogueType(int Type)
    {
        return (GetDialogueTypeMask() & Type) == Type;
    }

    public static int GetDialogueTypeMask()
    {
        // This check only affects callers of this method; GetDialogueTypeIndex reads the stored
        // mask directly.
        if (Game.IsChantel())
        {
            // Chantel just uses average and hippie
            return DialogueType.Index_Average | DialogueType.Index_Hippie;
        }
        return GetInt("DialogueTypeMask");
    }

    public static bool GetUseZVirus()
    {
        return GetInt("UseZVirus") == 1;
    }

    /// <summary>
    /// Z-virus and vampire are mutually exclusive. Turning one on first turns the other off, and
    /// the inner call passes false, so the calls do not recurse further.
    /// </summary>
    public static void SetUseZVirus(bool b)
    {
        if (b)
            SetVampireEnabled(false);
        GirlAttributes.SetInt("UseZVirus", b ? 1 : 0);
    }

    public static bool GetVampireEnabled()
    {
        return GetInt("VampireEnabled") == 1;
    }

    public static void SetVampireEnabled(bool b)
    {
        if (b)
            SetUseZVirus(false);
        GirlAttributes.SetInt("VampireEnabled", b ? 1 : 0);
    }

    public static int GetDialogueTypeIndex()
    {
        return DialogueType.TypeMaskToIndex(GetInt("DialogueTypeMask"));
    }

    /// <summary>
    /// Builds prefix + optional build string + toadd + index. An index below 10 gets a leading
    /// zero, so part prefix "Head", toadd "_" and index 3 give "Head_03", while 12 gives "Head_12".
    /// </summary>
    public static string ComputeMeshName(int build, int part, int partIndex, string toadd)
    {
        string s = string.Empty;
        s += Config.GetString("BodyPartPrefix_" + part);
        if (Config.GetInt("BodyPartUseBuild_" + part) == 1)
            s += Config.GetString("BuildString_" + build);
        s += toadd;
        string h = string.Empty + partIndex;
        if (h.Length == 1) h = "0" + h;
        s += h;
        return s;
    }

    public static Color GetHairColour()
    {
        return GetColor("HairColorRGB");
    }

    public static Color GetSkinColour()
    {
        return GetColor("SkinColorRGB");
    }

    public static Color GetClothesColour()
    {
        return GetColor("ClothesColorRGB");
    }

    public static Color GetLowerClothesColour()
    {
        return GetColor("LowerClothesColorRGB");
    }

    public static Color GetEyesColour()
    {
        return GetColor("EyesColorRGB");
    }

    public static string ColorString(Color c)
    {
        // Maps 0-1 channels to rounded 0-255 values and ignores alpha, so (1, 0.5, 0) gives
        // "(255,128,0)".
        return "(" + Mathf.RoundToInt(255f * c.r) + "," + Mathf.RoundToInt(255f * c.g) + "," + Mathf.RoundToInt(255f * c.b) + ")";
    }

    /// <summary>
    /// These typed getters and setters all pass straight to GirlAttribTmp, so defaults for missing
    /// keys and persistence depend on that class.
    /// </summary>
    public static string GetString(string key)
    {
        return GirlAttribTmp.LoadStr(key);
    }

    public static void SetString(string key, string value)
    {
        GirlAttribTmp.SaveStr(key, value);
    }

    public static void SetInt(string key, int i)
    {
        GirlAttribTmp.SaveInt(key, i);
    }

    public static int GetInt(string key)
    {
        return GirlAttribTmp.LoadInt(key);
    }

    public static Color GetColor(string key)
    {
        return GirlAttribTmp.LoadCol(key);
    }

    public static Array GetIntArray(string key)
    {
        return GirlAttribTmp.LoadIntArray(key);
    }

    public static void SetIntArray(string key, Array array)
    {
        GirlAttribTmp.SaveIntArray(key, array);
    }
    public static void RemoveIntArray(string key)
    {
        GirlAttribTmp.RemoveIntArray(key);
    }

    public static float GetFloat(string key)
    {
        return GirlAttribTmp.LoadFlt(key);
    }

    public static void SetFloat(string key, float f)
    {
        GirlAttribTmp.SaveFlt(key, f);
    }

    /// <summary>
    /// A vector is stored as separate float keys with ".x", ".y" and ".z" appended to the base key.
    /// </summary>
    public static void SetVector2(string key, Vector2 v) { GirlAttributes.SetFloat(key + ".x", v.x); GirlAttributes.SetFloat(key + ".y", v.y); }
    public static Vector2 GetVector2(string key) { return new Vector2(GirlAttributes.GetFloat(key + ".x"), GirlAttributes.GetFloat(key + ".y")); }

    public static void SetVector3(string key, Vector3 v) { GirlAttributes.SetFloat(key + ".x", v.x); GirlAttributes.SetFloat(key + ".y", v.y); GirlAttributes.SetFloat(key + ".z", v.z); }
    public static Vector3 GetVector3(string key) { return new Vector3(GirlAttributes.GetFloat(key + ".x"), GirlAttributes.GetFloat(key + ".y"), GirlAttributes.GetFloat(key + ".z")); }

    public static bool GetBool(string key)
    {
        return GirlAttribTmp.LoadBol(key);
    }

    /// <summary>
    /// Turns a stored index into its label; any index outside the listed cases gives "*invalid*".
    /// </summary>
    public static string EthnicGroupString(int i)
    {
        switch (i)
        {
            case 0: return "White";
            case 1: return "Black";
            case 2: return "Spanish";
            case 3: return "Asian";
            default: return "*invalid*";
        }
    }

    public static string SkinColorString(int i)
    {
        switch (i)
        {
            case 0: return "Fair";
            case 1: return "Tan";
            case 2: return "Dark";
            default: return "*invalid*";
        }
    }

    /// <summary>
    /// Builds a text dump and draws it as one label in a fixed rectangle. When all is true, it adds
    /// appearance details, the dialogue mask and hidden traits, with float traits shown as rounded
    /// percents.
    /// </summary>
    public static void DebugRender(bool all)
    {
        string output = string.Empty;
        output += GirlAttributes.GetString("Name") + "\n";
        if (all)
        {
            output += "Ethnic Group: " + GirlAttributes.EthnicGroupString(GirlAttributes.GetInt("EthnicGroup")) + "(" + GirlAttributes.GetInt("EthnicGroup") + ") Eyes (" + GirlAttributes.ColorString(GirlAttributes.GetColor("EyesColorRGB")) + ")\n";
            output += "Hair Colr: " + HairColour.ToString(GirlAttributes.GetInt("HairColor")) + "(" + GirlAttributes.GetInt("HairColor") + ") = " + GirlAttributes.ColorString(GirlAttributes.GetColor("HairColorRGB")) + "\n";
            output += "Skin Colr: " + GirlAttributes.SkinColorString(GirlAttributes.GetInt("SkinColor")) + "(" + GirlAttributes.GetInt("SkinColor") + ") = " + GirlAttributes.ColorString(GirlAttributes.GetColor("SkinColorRGB")) + "\n";
            output += "Cloth Colr: " + GirlAttributes.ColorString(GirlAttributes.GetColor("ClothesColorRGB")) + " ";
            output += "Lwr cloth colr: " + GirlAttributes.ColorString(GirlAttributes.GetColor("LowerClothesColorRGB")) + "\n";
            output += "Build: " + GirlAttributes.GetInt("BuildIndex") + "\n";
            Array pieceIndices = GirlAttributes.GetIntArray("BodyPartIndices");

            output += "\n";
        }

        if (all)
            output += "(" + GirlAttributes.GetDialogueTypeMask() + ")\n";
        else output += "\n";
        output += "Likes " + GirlAttributes.GetString("Likes") + "\n";
        output += "Dislikes " + GirlAttributes.GetString("Dislikes") + "\n";
        output += "Naughty: " + GirlAttributes.GetInt("Naughty") + "\n";
        output += "Funny: " + GirlAttributes.GetInt("Funny") + "\n";
        output += "HealthConscious: " + GirlAttributes.GetInt("HealthConscious") + "\n";
        output += "Affectionate: " + GirlAttributes.GetInt("Affectionate") + "\n";
        output += "Responsible: " + GirlAttributes.GetInt("Responsible") + "\n";
        output += "Smart: " + GirlAttributes.GetInt("Smart") + "\n";
        output += "Caring: " + GirlAttributes.GetInt("Caring") + "\n";
        output += "Affluent: " + GirlAttributes.GetInt("Affluent") + "\n";
        output += "Feminine: " + GirlAttributes.GetInt("Feminine") + "\n";
        output += "Sexy: " + GirlAttributes.GetInt("Sexy") + "\n";
        if (all)
        {
            output += "-- Hidden Attributes --\n";
            output += "Unfaithful: " + Mathf.RoundToInt(100 * GirlAttributes.GetFloat("Unfaithful")) + "%\n";
            output += "Bitchy: " + Mathf.RoundToInt(100 * GirlAttributes.GetFloat("Bitchy")) + "%\n";
            output += "Easily Detached: " + Mathf.RoundToInt(100 * GirlAttributes.GetFloat("EasilyDetached")) + "%\n";
            output += "Jealous: " + (GirlAttributes.GetBool("Jealous") ? "yes" : "no") + "\n";
            output += "Gold Digger: " + (GirlAttributes.GetBool("GoldDigger") ? "yes" : "no") + "\n";
        }

        MYGUI.Label(new RelRect(0, 200, 320, 380).GetRect(), output);
    }

    public static string CapitalizeFirst(string str)
    {
        // Returns empty text unchanged; otherwise only the first character is upper-cased.
        if (str.Length == 0) return string.Empty;
        string first = str.Substring(0, 1);
        str = str.Substring(1, str.Length - 1);
        str = first.ToUpper() + str;
        return str;
    }

    public static string GetLikesDislikesString(string textToAppend, bool addXp)
    {
        string str;
        str = "Type:  " + DialogueType.CurrentCharactersTypeAsString() + textToAppend + "\n";
        str += "Likes:  " + GirlAttributes.CapitalizeFirst(GirlAttributes.GetString("Likes")) + "\n";
        str += "Dislikes:  " + GirlAttributes.CapitalizeFirst(GirlAttributes.GetString("Dislikes")) + "\n";
        if (addXp)
        {
            // Leading and trailing blank lines push the text down and the XP line further down.
            // The XP line shows the score against the total needed for the next level.
            str = "\n\n\n\n\n\n" + str;
            str += "\n\n\n\n\n" + "                                 XP: " + GirlAttributes.GetInt("Score") + " / " + GirlAttributes.ComputeTotalScoreForLevel(GirlAttributes.GetLevel() + 1);
        }
        return str;
    }

    public static string GirlInfoLeftString()
    {
        return "Naughty " + "\n" +
                "Funny " + "\n" +
                "Health Aware" + "\n" +
                "Affectionate " + "\n" +
                "Responsible ";
    }

    public static string GirlInfoRightString()
    {
        return "Smart " + "\n" +
                "Caring " + "\n" +
                "Affluent " + "\n" +
                "Feminine " + "\n" +
                "Sexy ";
    }

    public static void ProcessScoreChange(int change)
    {
        // Only gains are boosted. Casanova first replaces any gain with 50, then the double-XP
        // cheat or key doubles it, then the free build doubles it again, so a gain of 10 with
        // Casanova and a free build becomes 100. Losses pass through unchanged.
        if (change > 0)
        {
            if (Cheats.IsCheatEnabled("Casanova"))
                change = 50;

            if (Cheats.IsCheatEnabled("SmoothOperator") || PlayerPrefs.HasKey("2xlvlup"))
                change = (int)(change * 2.0f);
            
            if (Build.IsFreeVersion())
                change *= 2;
        }

        int score = GetInt("Score");
        int mood = GetInt("Mood");

        int newscore = score;
        newscore += change;
        mood += change;
        // Mood is clamped to -20..20, but Score has no lower or upper bound.
        if (mood > 20) mood = 20;
        if (mood < -20) mood = -20;

        SetInt("Score", newscore);
        SetInt("Mood", mood);

        GameTasks.DoLevelUp = UpdateLevel();

        // A breakup is flagged when the score goes negative or the level falls two or more below
        // the best reached. With MaxLevel 5, level 3 breaks up but level 4 does not.
        if (newscore < 0 || GetLevel() < GetInt("MaxLevel") - 1)
        {
            GameTasks.DoBreakup = true;
            Stats.AddBreakup();
        }
    }

    [System.Serializable]
    public class _ComputeTotalScoreForLevelCacheItem
    {
        public int level = 0, score = 0;
    }

    /// <summary>
    /// Checks both cache slots first; otherwise it sums the points for levels 1 to level-1. With no
    /// Config keys, level 3 gives 200 and level 1 gives 0. With only levelpoints_1=50, level 4
    /// gives 150, because 50 is reused for levels 2 and 3.
    /// </summary>
    public static int ComputeTotalScoreForLevel(int level)
    {
        for (int i = 0; i < 2; i++)
        {
            _ComputeTotalScoreForLevelCacheItem cacheItem = _ComputeTotalScoreForLevelCachedResult[i];
            if (cacheItem == null)
            {
                cacheItem = new _ComputeTotalScoreForLevelCacheItem();
                _ComputeTotalScoreForLevelCachedResult[i] = cacheItem;
            }

            if (cacheItem.level == level)
            {
                return cacheItem.score;
            }
        }

        int pointsForLevel = 100;
        int totalPoints = 0;
        for (int i = 1; i < level; i++)
        {
            if (Config.HasKey("levelpoints_" + i))
                pointsForLevel = Config.GetInt("levelpoints_" + i);
            totalPoints += pointsForLevel;
        }

        _ComputeTotalScoreForLevelCachedIndex = (_ComputeTotalScoreForLevelCachedIndex + 1) % 2;
        _ComputeTotalScoreForLevelCachedResult[_ComputeTotalScoreForLevelCachedIndex].level = level;
        _ComputeTotalScoreForLevelCachedResult[_ComputeTotalScoreForLevelCachedIndex].score = totalPoints;

        return totalPoints;
    }

    /// <summary>
    /// Returns the level L with total(L) &lt; score &lt;= total(L+1). With the defaults, a score of
    /// 100 stays at level 1 and 101 gives level 2, so a player must pass a threshold, not just meet
    /// it. Zero or negative scores give 1.
    /// </summary>
    public static int ComputeTargetLevel(int score)
    {
        int pointsForLevel = 100;
        int totalPoints = 0;
        int level = 1;
        while (totalPoints < score)
        {
            if (Config.HasKey("levelpoints_" + level))
                pointsForLevel = Config.GetInt("levelpoints_" + level);
            totalPoints += pointsForLevel;
            if (totalPoints >= score) break;
            level++; // we know score is at least equal to ComputeTotalScoreForLevel(level). if it was equal, we would have quit.
        }

        return level;
    }

    /// <summary>
    /// Gives the fraction of the way from the current level's threshold to the next, clamped to
    /// 0..1. At level 2 with the defaults, the thresholds are 100 and 200, so a score of 150 gives
    /// 0.5.
    /// </summary>
    public static float LevelPercentage()
    {
        float level = GirlAttributes.GetLevel();
        float firstscore = GirlAttributes.ComputeTotalScoreForLevel((int)level);
        float secondscore = GirlAttributes.ComputeTotalScoreForLevel((int)(level + 1));
        secondscore -= firstscore;

        float totalscore = GirlAttributes.GetInt("Score") - firstscore;
        totalscore /= secondscore;
        totalscore = Mathf.Clamp(totalscore, 0, 1);

        return totalscore;
    }

    /// <summary>
    /// Moves the stored level to the target in either direction, but reports true only on a rise.
    /// ProcessScoreChange uses that result as the level-up trigger.
    /// </summary>
    public static bool UpdateLevel()
    {
        int targetLevel = GirlAttributes.ComputeTargetLevel(GetInt("Score"));
        int currentLevel = GirlAttributes.GetLevel();
        bool result = false; // if a level was actually changed

        if (targetLevel < 0) targetLevel = 0;
        if (currentLevel < targetLevel)
        {
            GirlAttributes.SetLevel(targetLevel);
            result = true;
        }
        else
        {
            if (targetLevel >= 0 && targetLevel < currentLevel) GirlAttributes.SetLevel(targetLevel); // allows for levelpoints_ changes to lower your level
            result = false;
        }

        return result;
    }

    public static void SetBadMood()
    {
        GirlAttributes.SetInt("Mood", -20);
    }

    public static int GetMood()
    {
        // The greeting mood wins until DoneGreeting is set. After that, -15 or below is bad, 15 or
        // above is good, and anything between is neutral.
        if (GirlAttributes.GetInt("DoneGreeting") == 0) return MoodTypes.Intro;
        int mood = GirlAttributes.GetInt("Mood");
        return mood <= -15 ? MoodTypes.Bad : mood >= 15 ? MoodTypes.Good : MoodTypes.Neutral;
    }

    public static void SetGoodMood()
    {
        // 30 is above the ±20 clamp of ProcessScoreChange. A later change is added to 30 before
        // clamping, so a -5 change leaves 20, which is still good.
        GirlAttributes.SetInt("Mood", 30);
    }

    public static int GetMoodValue()
    {
        return GirlAttributes.GetInt("Mood");
    }

    public static void SetMoodValue(int mood)
    {
        GirlAttributes.SetInt("Mood", mood);
    }

    /// <summary>
    /// The first paid outfit is 20, or 27 in MVG. The index is returned even if the outfit was
    /// already owned.
    /// </summary>
    public static int AddDefaultPaidOutfit()
    {
        int firstOutfitIndex = 20;
        if (Game.IsMVG())
			firstOutfitIndex = 27;
        GirlAttributes.AddUniqueOutfit(firstOutfitIndex);
        return firstOutfitIndex;
    }

    public static bool AddUniqueOutfit(int idx)
    {
        // add an index to the list of outfits owned, but do not add the index if it's already there.
        // returns true on success.

        if (idx < 0) return false; // -1 indicates default outfit
        Array a = GetOwnedOutfitIndices();

        for (int i = 0; i < a.length; i++)
        {
            // Compares through Boo's equality operator because the array holds untyped elements.
            // The list is read, scanned, appended to and written back as a whole.
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(a[i], idx)) return false;
        }

        a.Add(idx);
        GirlAttributes.SetIntArray("OwnedOutfits", a);
        return true;
    }

    public static Array GetOwnedOutfitIndices()
    {
        return GirlAttributes.GetIntArray("OwnedOutfits");
    }

    /// <summary>
    /// Scans the contiguous flag entries with a culture-sensitive CompareTo and stops at the first
    /// missing index.
    /// </summary>
    public static bool GetSpreadsheetFlagSet(string flagName)
    {
        for (int i = 0; PlayerPrefs.HasKey(s_SpreadsheetFlagPrefix + i); i++)
        {
            if (PlayerPrefs.GetString(s_SpreadsheetFlagPrefix + i).CompareTo(flagName) == 0) return true;
        }
        return false;
    }

    public static void ResetAllSpreadsheetFlags()
    {
        // Deletes from index 0 up to the first gap, which for a contiguous list removes all
        // entries.
        for (int i = 0; PlayerPrefs.HasKey(s_SpreadsheetFlagPrefix + i); i++)
            PlayerPrefs.DeleteKey(s_SpreadsheetFlagPrefix + i);
    }

    public static void SetSpreadsheetFlag(string flagName)
    {
        // yes i'm using strings to store and retrieve flags, call me a bad man
        if (null == flagName || flagName.Length == 0)
            {Debug.Log("Invalid flag"); return;}
        // After the scan, i is the first free index, so a new flag is appended at the end. An
        // existing flag returns early without writing a duplicate.
        int i = 0; 
        for (; PlayerPrefs.HasKey(s_SpreadsheetFlagPrefix + i); i++)
            if (PlayerPrefs.GetString(s_SpreadsheetFlagPrefix + i).CompareTo(flagName) == 0) return;
        PlayerPrefs.SetString(s_SpreadsheetFlagPrefix + i, flagName);
    }

    public static void ClearSpreadsheetFlag(string flagName)
    {
        // yes i'm using strings to store and retrieve flags, call me a bad man
        if (null == flagName || flagName.Length == 0)
            {Debug.Log("Invalid flag"); return;}
        bool ok = false;
        int i = 0;
        // When the match is deleted, i is advanced before the break so that shifting starts at the
        // next entry.
        for (; PlayerPrefs.HasKey(s_SpreadsheetFlagPrefix + i); i++)
            if (PlayerPrefs.GetString(s_SpreadsheetFlagPrefix + i).CompareTo(flagName) == 0)
                {PlayerPrefs.DeleteKey(s_SpreadsheetFlagPrefix + i); ok = true; i++; break;}
        // Shifts each later entry down one slot to close the gap; otherwise every scan would stop
        // at the hole. With A, B and C at 0, 1 and 2, clearing A moves B to 0 and C to 1 and
        // deletes 2.
        if (ok) for (; PlayerPrefs.HasKey(s_SpreadsheetFlagPrefix + i); i++)
        {
            PlayerPrefs.SetString(s_SpreadsheetFlagPrefix + (i - 1), PlayerPrefs.GetString(s_SpreadsheetFlagPrefix + i));
            PlayerPrefs.DeleteKey(s_SpreadsheetFlagPrefix + i);
        }
    }
}
