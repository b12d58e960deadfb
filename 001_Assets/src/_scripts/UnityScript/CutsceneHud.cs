/*
 * Component whose OnGUI hook is empty, so it draws nothing.
 */
using UnityEngine;

[System.Serializable]
public class CutsceneHud : MonoBehaviour
{
	
	public  virtual  void  OnGUI()
	{
	}
}
