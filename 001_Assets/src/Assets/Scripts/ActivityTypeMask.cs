using System;

// The activity types as ActivitySheet reads them into ActivityDef.TypeMask
// (columns 1..3) and as the activities page filters them (1, 2, 4).
[Serializable]
public enum ActivityTypeMask
{
	Vaginal = 1,
	Anal = 2,
	Oral = 4
}
