/*
 * Draws one full-screen background texture through the immediate-mode GUI. Awake loads the texture
 * once, from the path that SolveTextureName returns, and subclasses override that method to choose
 * the path. OnGUI then draws the texture in one of two ways: scaled down to fit and centred, or
 * stretched to the screen width with a fixed-ratio height.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class BackGroundImage : MonoBehaviour
{
	private Texture2D m_Texture;
	
	public string textureName = null;
	public bool centerImage = false;
	
	public virtual string SolveTextureName()
	{		
		return textureName;
	}
	
	public virtual void Awake()
	{
		if(m_Texture == null) {
			string path = SolveTextureName();

			if(m_Texture == null) {
				// try loading normally and cache
				m_Texture = Content.LoadTexture(path);
			}
	
		}
	}
	
	public virtual Rect FullScreenRect()
	{
		int x = (Screen.width / 2);
		int y = (Screen.height / 2);
		return new Rect(x - Screen.width / 2, y - Screen.height / 2, Screen.width, Screen.height);
	}

	/// <summary>
	/// The texture is only ever shrunk, never enlarged, and width is fitted before height. For
	/// example, a 2000x1000 texture on a 1000x800 screen scales by 0.5 to 1000x500 and lands at (0,
	/// 150).
	/// </summary>
	public virtual Rect CenterTextureOnScreen(Texture2D tex)
	{
		float w = tex.width;
		float h = tex.height;
		
		float scale = 1.0f;

        if (w > Screen.width)
        {
            scale = Screen.width/w;
            w *= scale;
            h *= scale;
        }

        if (h > Screen.height)
        {
            scale = Screen.height/h;
            w *= scale;
            h *= scale;
        }
		
		int cw = (int)((Screen.width - w)/2);
		int ch = (int)((Screen.height - h)/2);
		
		return new Rect(cw, ch, w, h);
	}
	
	public virtual void OnGUI()
	{
		if(m_Texture != null) {
            if(centerImage)
            {
			    GUI.DrawTexture(CenterTextureOnScreen(m_Texture), m_Texture);
            }
            else
            {
                // Height is 1.775 times the screen width, and the offset centres the image
                // vertically. A 1080-wide screen gets a 1917-high image, offset (1920-1917)/2 =
                // 1.5 on a 1920-high screen.
                const float imageAspectRatio = 1.775f;
                float imageHeight = imageAspectRatio * Screen.width;
                float heightOffset = (Screen.height-imageHeight) / 2.0f;
                
                GUI.DrawTexture(new Rect(0, heightOffset, Screen.width, imageHeight), m_Texture);
            }
		}
	}
}
