/*
 * Shows a cutscene. Start puts MotorTasks.CutsceneText up for acceptance and loads the named image
 * into this object's ImageScroller. Update waits until UITasks.TextToAccept becomes null, then
 * clears the cutscene data and loads the game scene. Pause and resume are passed on to Middleware.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class CutsceneManager : MonoBehaviour
{
	
	public  virtual  void  Start()
	{
		UITasks.TextToAccept = MotorTasks.CutsceneText;
		ImageScroller imageScroller = ((ImageScroller)(gameObject.GetComponent(typeof(ImageScroller))));
		
		if ((imageScroller != null))
		{
			// Image names are looked up under "specific/textures/cutscene_images/".
			string imagePath = RuntimeServices.op_Addition("specific/textures/cutscene_images/", MotorTasks.CutsceneImageName);
			imageScroller.texture = Content.LoadTexture(imagePath);
			
			if (imageScroller.texture == null)
			{
				Debug.LogError(RuntimeServices.op_Addition("Failed to load image: ", imagePath));
			}
		}
		else
		{
			Debug.LogError("Cutscene error: could not find ImageScroller component.");
		}
	}
	
	public  virtual  void  Update()
	{
		if (UITasks.TextToAccept == null)
		{
			MotorTasks.CutsceneImageName = null;
			MotorTasks.CutsceneText = null;
			MusicJukebox.ClearPlayedInitialMusic();
			LoaderBackgroundImage.SetUseSpecificNextTime();
			Loader.DoLoad(Loader.SCENE_GAME);
		}
	}
	

	public  virtual  void  OnApplicationPause( bool pause )
	{
		if (pause)
		{
			Middleware.OnPause();
		}
		else
		{
			Middleware.OnResume();
		}
	}
}
