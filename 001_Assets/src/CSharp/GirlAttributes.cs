/*
 * Holds a character's looks and personality as a Unity component. On Start it fills its fields
 * from a CharacterAttributeGenerator, and it can copy them to and from PlayerPrefs under keys that
 * begin with KeyPrefix. MakeCurrent writes the fields and passes a bucketed breast size to
 * GirlAttributes, and Load reads the same keys back, so the two must use the same key names. The
 * file also defines mood bit flags, hair colour indices, and dialogue-type indices with matching
 * masks that map back to an index and a config string.
 */
using System;
using UnityEngine;
using Boo.Lang;
[Serializable]
public class GirlAttribTmp : MonoBehaviour {
	public GirlAttribTmp () {
		BodyPartIndices = new UnityScript.Lang.Array ();
		// Eight slots start at -1, so a fresh instance saved through SaveIntArray writes eight
		// entries.
		int cnt = 8;
		
		for (int i=0; i<cnt; i++) BodyPartIndices.Add(-1);
	}
	
	public int HudIndex;
	public string Name;
	public int EthnicGroup;	
	public int HairColor;				
	public Color HairColorRGB;
	public int SkinColor;					
	public Color SkinColorRGB;
	public Color ClothesColorRGB; //color for generic shirt
	public Color LowerClothesColorRGB; //color for generic skirt
	public Color EyesColorRGB;
	public int BuildIndex; 				
	public UnityScript.Lang.Array BodyPartIndices; 	
	
	//###### Attributes
	public int Naughty;
	public int Funny;
	public int HealthConscious;
	public int Affectionate;
	public int Responsible;
	public int Smart;
	public int Caring;
	public int Affluent;
	public int Feminine;
	public int Sexy;
	public int DialogueTypeMask;
	public string Likes;
	public string Dislikes;

	public float Unfaithful;  //negatively correlates to floozyness
	public float Bitchy; //negatively correlates to attitude 	0-1
	public float EasilyDetached; //negatively correlates to devotion  0-1
	public bool GoldDigger; //negatively shown through 'bonus' of losing /his/money instead of 'gaining'	 0-1
	public bool Jealous;	 //0-1
	public float BreastSize;
	
	/// <summary>
	/// Every PlayerPrefs key gets this prefix, so changing it makes Load look under new keys and
	/// miss values saved under the old prefix.
	/// </summary>
	[System.NonSerialized]
	public static string KeyPrefix="GD_";
	
	public void Start () {
		GenerateData();
	}
	/// <summary>
	/// BreastSize is set after the generator runs, so whatever the generator did to it is
	/// overwritten here.
	/// </summary>
	public virtual void GenerateData () {
		CharacterAttributeGenerator attributeGenerator = new CharacterAttributeGenerator();
		attributeGenerator.Generate(this);	//this copies attribs to the instance	

		if(Game.IsChantel()) BreastSize=0.5f; //chantel should have starting BS of .5
		else								BreastSize=UnityEngine.Random.value;
	}
	
	public static void SaveInt 	(string s, int val) {
		PlayerPrefs.SetInt		(KeyPrefix +s, val);}
	public static int LoadInt 	(string s 		  ) {
		return PlayerPrefs.GetInt		(KeyPrefix +s );}
	
	/// <summary>
	/// Booleans are stored as 1 or 0. LoadBol treats any nonzero value as true, and a missing key
	/// reads as the default 0, which is false.
	/// </summary>
	public static void SaveBol 	(string s, bool val) {
		PlayerPrefs.SetInt		(KeyPrefix +s, val?1:0);}
	public static bool LoadBol 	(string s 		  ) {
		return PlayerPrefs.GetInt		(KeyPrefix +s ) == 0? false:true;}
	
	public static void SaveFlt 	(string s, float val) {
		PlayerPrefs.SetFloat	(KeyPrefix +s, val);}
	public static float LoadFlt (string s 		  ) {
		return PlayerPrefs.GetFloat	(KeyPrefix +s );}	
	
	public static void SaveStr 	(string s, string val) {
		PlayerPrefs.SetString	(KeyPrefix +s, val); }
	public static string LoadStr(string s) {
		return PlayerPrefs.GetString(KeyPrefix +s );}
	
	/// <summary>
	/// One colour takes four float keys, so "HairColorRGB" is stored as "GD_HairColorRGB_r", "_g",
	/// "_b" and "_a".
	/// </summary>
	public static void SaveCol(string s, Color val) {
		PlayerPrefs.SetFloat	(KeyPrefix +s+"_r", val.r);
		PlayerPrefs.SetFloat	(KeyPrefix +s+"_g", val.g);
		PlayerPrefs.SetFloat	(KeyPrefix +s+"_b", val.b);
		PlayerPrefs.SetFloat	(KeyPrefix +s+"_a", val.a);
	}	
	public static Color LoadCol(string s) {
		Color newCol = new Color();
		newCol.r = PlayerPrefs.GetFloat (KeyPrefix +s+"_r");
		newCol.g = PlayerPrefs.GetFloat (KeyPrefix +s+"_g");
		newCol.b = PlayerPrefs.GetFloat (KeyPrefix +s+"_b");
		newCol.a = PlayerPrefs.GetFloat (KeyPrefix +s+"_a");
		return newCol;
	}
	
	/// <summary>
	/// Writes keys _0 to _(length-1) and casts each element to int. Keys past the new length are
	/// not touched, so LoadIntArray would still return them after a shorter array is saved;
	/// RemoveIntArray deletes such a run.
	/// </summary>
	public static void SaveIntArray	(string s,  UnityScript.Lang.Array a) {
		for (int i=0; i<a.length; i++)
			PlayerPrefs.SetInt	(KeyPrefix +s +"_" +i, (int) a[i]);			
	}	
	/// <summary>
	/// Reads _0, _1 and so on until the first missing key. A gap ends the array there, and if _0 is
	/// absent the result is empty.
	/// </summary>
	public static UnityScript.Lang.Array LoadIntArray(string s) {
		int i=0;
		UnityScript.Lang.Array values = new UnityScript.Lang.Array();
		while (PlayerPrefs.HasKey ( KeyPrefix +s +"_" +i)) {
			values.Add (PlayerPrefs.GetInt(KeyPrefix +s +"_" +i));
			i++;}
		return values;
	}	
	
	/// <summary>
	/// Walks the same consecutive keys as LoadIntArray and stops at the first index that has no
	/// key.
	/// </summary>
	public static void RemoveIntArray(string key) {
		int i=0;
		while (PlayerPrefs.HasKey ( GirlAttribTmp.KeyPrefix + key +"_" +i))	{
			PlayerPrefs.DeleteKey(GirlAttribTmp.KeyPrefix + key +"_" +i);
			i++;}
	}
	
	/// <summary>
	/// Breast size is not saved as a raw float but bucketed: above 0.5 becomes 1, above 0.1 becomes
	/// 0.5, otherwise 0.25. For example, 0.7 gives 1, 0.3 gives 0.5 and 0.05 gives 0.25.
	/// </summary>
	public virtual void MakeCurrent () {
		SaveInt("HudIndex", HudIndex);
		SaveStr("Name", Name);		
		SaveInt("EthnicGroup", EthnicGroup);
		SaveInt("HairColor", HairColor);				
		SaveInt("HudIndex", HudIndex);
		SaveInt("SkinColor", SkinColor);					
		SaveInt("BuildIndex", BuildIndex); 			
		SaveIntArray("BodyPartIndices", BodyPartIndices); 	
		SaveInt("SkinColor", SkinColor); 					
		SaveCol("HairColorRGB", HairColorRGB);
		SaveCol("SkinColorRGB", SkinColorRGB);
		SaveCol("ClothesColorRGB", ClothesColorRGB);
		SaveCol("LowerClothesColorRGB", LowerClothesColorRGB);
		SaveCol("EyesColorRGB", EyesColorRGB);
		SaveInt("Naughty",Naughty);
		SaveInt("Funny",Funny);
		SaveInt("HealthConscious",HealthConscious);
		SaveInt("Affectionate",Affectionate);
		SaveInt("Responsible",Responsible);
		SaveInt("Smart",Smart);
		SaveInt("Caring",Caring);
		SaveInt("Affluent",Affluent);
		SaveInt("Feminine",Feminine);
		SaveInt("Sexy",Sexy);
		SaveInt("DialogueTypeMask",DialogueTypeMask);
		
		SaveFlt("Unfaithful",Unfaithful);
		SaveFlt("Bitchy",Bitchy);
		SaveFlt("EasilyDetached",EasilyDetached);
		SaveBol("GoldDigger",GoldDigger);
		SaveBol("Jealous",Jealous);
		SaveStr("Likes",Likes);
		SaveStr("Dislikes",Dislikes);
		
		//large:1,med:.5,small:.25
		if (BreastSize > .5f) 
			GirlAttributes.SetBreastSize(1);
		else if(BreastSize > .1f)
			GirlAttributes.SetBreastSize(.5f);
		else
			GirlAttributes.SetBreastSize(.25f);
		
		if(Game.IsChantel()) GirlAttributes.SetBreastSize(.5f); //chantel should have starting BS of .5
			
	}
	
	/// <summary>
	/// Reads back the keys MakeCurrent writes, except breast size, which stays with GirlAttributes.
	/// Keys that were never saved come back as PlayerPrefs defaults, such as zero.
	/// </summary>
	public virtual void Load () {
		HudIndex = LoadInt ("HudIndex");
		Name = LoadStr ("Name");	
		EthnicGroup = LoadInt ("EthnicGroup");
		HairColor = LoadInt ("HairColor");				
		HudIndex = LoadInt ("HudIndex");
		SkinColor = LoadInt ("SkinColor");					
		BuildIndex = LoadInt ("BuildIndex"); 			
		BodyPartIndices = LoadIntArray("BodyPartIndices"); 	
		SkinColor = LoadInt ("SkinColor"); 					
		HairColorRGB = LoadCol ("HairColorRGB");
		SkinColorRGB = LoadCol ("SkinColorRGB");
		ClothesColorRGB = LoadCol ("ClothesColorRGB");
		LowerClothesColorRGB = LoadCol ("LowerClothesColorRGB");
		EyesColorRGB = LoadCol ("EyesColorRGB");
		
		Naughty			=LoadInt ("Naughty");				
		Funny			=LoadInt ("Funny");
		HealthConscious	=LoadInt ("HealthConscious");
		Affectionate	=LoadInt ("Affectionate");
		Responsible		=LoadInt ("Responsible");
		Smart			=LoadInt ("Smart");
		Caring			=LoadInt ("Caring");
		Affluent		=LoadInt ("Affluent");
		Feminine		=LoadInt ("Feminine");
		Sexy			=LoadInt ("Sexy");
		DialogueTypeMask=LoadInt ("DialogueTypeMask");
		
		Unfaithful		=LoadFlt ("Unfaithful"); 	
		Bitchy			=LoadFlt ("Bitchy"); 		
		EasilyDetached	=LoadFlt ("EasilyDetached"); 
		GoldDigger		=LoadBol ("GoldDigger"); 	
		Jealous			=LoadBol ("Jealous"); 		
		Likes			=LoadStr ("Likes"); 	
		Dislikes		=LoadStr ("Dislikes");  	
	}
}
/// <summary>
/// Each mood takes its own bit, with values 1 to 64, so several moods can be OR-ed into one mask
/// and tested with &amp;.
/// </summary>
[Serializable]
public class MoodTypes {
	[NonSerialized]
	public static int Bad			=1<<0;
	[NonSerialized]
	public static int Neutral		=1<<1;
	[NonSerialized]
	public static int Good			=1<<2;
	[NonSerialized]
	public static int Breakup		=1<<3;
	[NonSerialized]
	public static int Intro			=1<<4;
	[NonSerialized]
	public static int Returned		=1<<5;
	[NonSerialized]
	public static int Plead			=1<<6;//Being dumped, she doesn't want to break up
}

[Serializable]
public class HairColour {
	[NonSerialized]
	public static int Black = 0;
	[NonSerialized]
	public static int Brown  = 1;
	[NonSerialized]
	public static int Blond  = 2;

	/// <summary>
	/// Returns "*invalid*" for any value other than 0, 1 or 2.
	/// </summary>
	public static string ToString(int i){
		switch (i) {
		case 0: return "Black";
		case 1: return "Brown";
		case 2: return "Blonde";
		}
		return "*invalid*";
	}
}

[Serializable]
public class DialogueType {
	[NonSerialized]
	public static int Index_Average = 0;
	[NonSerialized]
	public static int Index_Hippie = 1;
	[NonSerialized]
	public static int Index_Ghetto = 2;
	[NonSerialized]
	public static int Index_Diva   = 3;
	[NonSerialized]
	public static int Index_PrudeGeek	   = 4;
	[NonSerialized]
	public static int Index_Alpha       = 5;	
	[NonSerialized]
	public static int Index_Count = 6;

	/// <summary>
	/// Masks are 1 shifted by the matching index, giving 1, 2, 4, 8, 16 and 32.
	/// </summary>
	[NonSerialized]
	public static int Mask_Average = 1 << Index_Average;
	[NonSerialized]
	public static int Mask_Hippie = 1 << Index_Hippie;
	[NonSerialized]
	public static int Mask_Ghetto = 1 << Index_Ghetto;
	[NonSerialized]
	public static int Mask_Diva   = 1 << Index_Diva;
	[NonSerialized]
	public static int Mask_PrudeGeek      = 1 << Index_PrudeGeek;
	[NonSerialized]
	public static int Mask_Alpha      = 1 << Index_Alpha;
	
	/// <summary>
	/// Tests bits in a fixed order and returns the first that matches. A mask of 6 (Hippie and
	/// Ghetto) gives 1. A mask of 0, or one with only the Average bit, gives Index_Average.
	/// </summary>
	public static int TypeMaskToIndex(int mask)
	{
		if((Mask_Hippie  & mask) != 0) return Index_Hippie;
		if((Mask_Ghetto  & mask) != 0) return Index_Ghetto;
		if((Mask_Diva    & mask) != 0) return Index_Diva;
		if((Mask_PrudeGeek       & mask) != 0) return Index_PrudeGeek;
		if((Mask_Alpha   & mask) != 0) return Index_Alpha;
		return Index_Average;
	}
	
	public static string MaskToString(int mask)
	{
	    // Builds a config key from the index, so a Diva mask of 8 becomes "Type_3".
	    return Config.GetString("Type_"+TypeMaskToIndex(mask));
	}
	
	public static string CurrentCharactersTypeAsString()
	{
		// Uses the mask stored through GirlAttributes, not a field on any GirlAttribTmp instance.
		return MaskToString(GirlAttributes.GetDialogueTypeMask());
	}
	
	public static int GenerateRandom()
	{
		// The int overload of Random.Range excludes its upper bound, so this returns 1 to 5 and
		// never Index_Average. It returns an index, not a mask.
		return UnityEngine.Random.Range(1, Index_Count);
	}
}
