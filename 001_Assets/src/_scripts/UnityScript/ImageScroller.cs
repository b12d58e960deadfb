/*
 * Draws the texture full width, 1.775 times as tall as wide and centred vertically, then the text
 * dialog on top.
 */
using UnityEngine;

[System.Serializable]
public class ImageScroller : MonoBehaviour
{
	
	public  virtual  void  OnGUI()
	{
		if ((texture != null))
		{
			float textureRatio = 1.775f;
			float height = Screen.width * textureRatio;
			float top = (Screen.height - height) / 2;
			GUI.DrawTexture(new Rect(0f, top, (float)Screen.width, height), texture);
		}
		TextDialog.DoGUI();
	}
	

	public  Texture2D texture;
	
	private  float m_Currx;
	
	private  int m_Direction;
	
	public ImageScroller()
	{
		m_Direction = 1;
	}
}
