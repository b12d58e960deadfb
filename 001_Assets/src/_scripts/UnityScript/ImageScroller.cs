using UnityEngine;

[System.Serializable]
public class ImageScroller : MonoBehaviour
{
	
	public  virtual  void  OnGUI()
	{
		if ((texture != null))
		{
			float textureRatio = 1.775f;
			float theHeight = Screen.width * textureRatio;
			float diff = (Screen.height - theHeight) / 2;
			GUI.DrawTexture(new Rect(0f, diff, (float)Screen.width, theHeight), texture);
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
