/*
 * Chooses which loading-screen texture the inherited Awake loads. A one-shot static flag selects
 * the image for the current dialogue type index. Otherwise a random index from 1 to 5 is used.
 */
using UnityEngine;

using UnityScript.Lang;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;


using Boo.Lang;

[System.Serializable]
public class LoaderBackgroundImage : BackGroundImage
{
    public static bool s_UseSpecificNextTime = false;
    
    public static void SetUseSpecificNextTime()
    {
        s_UseSpecificNextTime = true;
    }

    public override string SolveTextureName()
	{
        string path = "specific/textures/loading_screen/loading_";
        
        if(s_UseSpecificNextTime) {
            path += GirlAttributes.GetDialogueTypeIndex();
            s_UseSpecificNextTime = false;
        } else {
            int type_index = Random.Range(1, 6);
            
            // When a game can be resumed, the index is rerolled until it differs from the dialogue
            // type index. An index outside 1-5 never matches, so the first roll stands.
            if(GirlAttributes.CanResumeGame())
            {
                while(type_index == GirlAttributes.GetDialogueTypeIndex())
                {
                    type_index = Random.Range(1, 6); // do different image if it specifies a specific girl
                }
            }
            path += type_index;
        }
        
        
		return path;
	}
}
