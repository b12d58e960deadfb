/*
 * Keeps player statistics as integers in PlayerPrefs under "Stats_" plus the stat name. Counters
 * go up by one, money totals accumulate a given amount, streaks can be cleared, and one value
 * keeps only its maximum. Keys never set read as 0. The two summary methods build matching
 * newline-separated columns, labels on the left and values on the right, for the stats screen.
 * Their rows must stay in the same order under the same conditions, or labels and values will not
 * line up.
 */
using UnityEngine;

[System.Serializable]
public class Stats {
    
    public static void AddGirlDated() {
        Increment("GirlsDated");
    }
    
    public static int GetGirlsDated() {
        return GetInt("GirlsDated");
    }
    
    public static void AddTellSomeone() {
        Increment("PeopleTold");
    }
    
    public static int GetTellSomeoneCount() {
        return GetInt("PeopleTold");
    }
    
    public static void AddDayDated() {
        Increment("DaysDated");
    }
    
    /// <summary>
    /// m is added as given, so a negative amount lowers the total.
    /// </summary>
    public static void AddMoneyEarned(int m) {
        int money = GetInt("MoneyEarned") + m;
        SetInt("MoneyEarned", money);
    }
    
    public static void AddMoneySpent(int m) {
        int money = GetInt("MoneySpent") + m;
        SetInt("MoneySpent", money);
    }
    
    public static void AddTimeGotDumped() {
        Increment("TimesGotDumped");
    }
    
    public static void AddGirlFallenInLove() {
        Increment("GirlsFallenInLove");
    }
    
    public static void AddShaken() {
        Increment("Shaken");
    }
    
    public static int GetShakenTimes() {
        return GetInt("Shaken");
    }
    
    /// <summary>
    /// Each hair-colour streak has three parts: Add extends it, Get reads it, and Clear sets it
    /// back to 0. The caller decides when a streak ends.
    /// </summary>
    public static void AddBlondeInARow() {
        Increment("BlondesInARow");
    }
    
    public static int GetBlondesInARow() {
        return GetInt("BlondesInARow");
    }
    
    public static void ClearBlondesInARow() {
        SetInt("BlondesInARow", 0);
    }
    
    public static void AddBrunetteInARow() {
        Increment("BrunettesInARow");
    }
    
    public static int GetBrunettesInARow() {
        return GetInt("BrunettesInARow");
    }
    
    public static void ClearBrunettesInARow() {
        SetInt("BrunettesInARow", 0);
    }
    
    public static void AddRedHairInARow() {
        Increment("RedHairInARow");
    }
    
    public static int GetRedHairInARow() {
        return GetInt("RedHairInARow");
    }
    
    public static void ClearRedHairInARow() {
        SetInt("RedHairInARow", 0);
    }
    
    public static void AddBreakup() {
        Increment("Breakups");
    }
    
    public static int GetBreakupCount() {
        return GetInt("Breakups");
    }
    
    public static int GetSexyDances() {
        return GetInt("SexyDances");
    }
    
    public static int MaxLostLevel() {
        return GetInt("MaxLostLevel");
    }
    
    /// <summary>
    /// Only raises the stored value: with 5 stored, calling with 3 changes nothing, while calling
    /// with 7 stores 7.
    /// </summary>
    public static void UpdateMaxLostLevel(int i) {
        if (MaxLostLevel() < i) {
            SetInt("MaxLostLevel", i);
        }
    }
    
    /// <summary>
    /// There are two label sets, chosen by Game.IsMVB or Game.IsMVY. When the platform is
    /// IPhonePlayer, the dance, strip-club and naughty rows are left out: three rows in the first
    /// set, one in the second.
    /// </summary>
    public static string GetSummary_Left() {
        bool _iPadPlatform = Application.platform == RuntimePlatform.IPhonePlayer;
        if (!(Game.IsMVB() || (Game.IsMVY()))) {
            // Some labels read differently named keys on the right. "Girls you dumped" shows
            // BreakupAttempts, and "Times you reached love" shows GirlsFallenInLove.
            return "Girls dated \n" + "Days dated \n" + "Total money earned \n" + "Total money spent \n" + "Times you got dumped \n" + "Girls you dumped \n" + "Times you reached love \n" + "Times you apologized \n" + "Flirty spanks \n" + ((!_iPadPlatform) ? "Total sexy dances \n" : string.Empty) + ((!_iPadPlatform) ? "Strip clubs visited \n" : string.Empty) + ((!_iPadPlatform) ? "You and her were naughty \n" : string.Empty) + "Kisses given \n" + "Times you made out \n" + "Breakups\n" + "Shaken";
        }
        return "Boyfriends dated \n" + "Days dated \n" + "Total money earned \n" + "Total money spent \n" + "Times you got dumped \n" + "Boyfriends dumped \n" + "Times you reached love \n" + "Times you apologized \n" + ((!_iPadPlatform) ? "You and him were naughty \n" : string.Empty) + "Kisses given \n" + "Times you made out \n" + "Breakups\n" + "Shaken";
    }
    
    /// <summary>
    /// Must follow GetSummary_Left row for row, with the same variant and platform checks. In both
    /// variants only the last row has no trailing newline.
    /// </summary>
    public static string GetSummary_Right() {
        bool _iPadPlatform = Application.platform == RuntimePlatform.IPhonePlayer;
        if (!(Game.IsMVB() || (Game.IsMVY()))) {
            return GetInt("GirlsDated") + "\n" + GetInt("DaysDated") + "\n" + GetInt("MoneyEarned") + "\n" + GetInt("MoneySpent") + "\n" + GetInt("TimesGotDumped") + "\n" + GetInt("BreakupAttempts") + "\n" + GetInt("GirlsFallenInLove") + "\n" + GetInt("TimesApologized") + "\n" + GetInt("TotalFlirtySpanks") + "\n" + ((!_iPadPlatform) ? (GetInt("SexyDances") + "\n") : string.Empty) + ((!_iPadPlatform) ? (GetInt("StripClubsVisited") + "\n") : string.Empty) + ((!_iPadPlatform) ? (GetInt("TimeNaughty") + "\n") : string.Empty) + GetInt("KissesGiven") + "\n" + GetInt("MakeOut") + "\n" + GetInt("Breakups") + "\n" + GetInt("Shaken");
        }
        return GetInt("GirlsDated") + "\n" + GetInt("DaysDated") + "\n" + GetInt("MoneyEarned") + "\n" + GetInt("MoneySpent") + "\n" + GetInt("TimesGotDumped") + "\n" + GetInt("BreakupAttempts") + "\n" + GetInt("GirlsFallenInLove") + "\n" + GetInt("TimesApologized") + "\n" + ((!_iPadPlatform) ? (GetInt("TimeNaughty") + "\n") : string.Empty) + GetInt("KissesGiven") + "\n" + GetInt("MakeOut") + "\n" + GetInt("Breakups") + "\n" + GetInt("Shaken");
    }
    
    /// <summary>
    /// Zeroes every stat shown in the summaries, plus DonateBlood and VolunteerWorks, which no
    /// summary shows. MaxLostLevel is not in this list and keeps its value.
    /// </summary>
    public static void Reset() {
        SetInt("GirlsDated", 0);
        SetInt("DaysDated", 0);
        SetInt("MoneyEarned", 0);
        SetInt("MoneySpent", 0);
        SetInt("TimesGotDumped", 0);
        SetInt("BreakupAttempts", 0);
        SetInt("GirlsFallenInLove", 0);
        SetInt("TimesApologized", 0);
        SetInt("TotalFlirtySpanks", 0);
        SetInt("SexyDances", 0);
        SetInt("StripClubsVisited", 0);
        SetInt("TimeNaughty", 0);
        SetInt("KissesGiven", 0);
        SetInt("MakeOut", 0);
        SetInt("DonateBlood", 0);
        SetInt("VolunteerWorks", 0);
        SetInt("Shaken", 0);
        SetInt("BlondesInARow", 0);
        SetInt("BrunettesInARow", 0);
        SetInt("RedHairInARow", 0);
        SetInt("Breakups", 0);
    }
    
    /// <summary>
    /// Public, so callers elsewhere can count any stat name, for example those read only by the
    /// summaries. It reads, adds one, and writes back.
    /// </summary>
    public static void Increment(string stat) {
        SetInt(stat, (GetInt(stat) + 1));
    }

    /// <summary>
    /// Every stat goes through these two helpers, so all keys share the "Stats_" prefix.
    /// </summary>
    private static int GetInt(string stat) {
        return PlayerPrefs.GetInt(("Stats_" + stat));
    }

    private static void SetInt(string stat, int i) {
        PlayerPrefs.SetInt(("Stats_" + stat), i);
    }
}
