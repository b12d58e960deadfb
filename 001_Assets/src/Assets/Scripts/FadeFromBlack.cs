using UnityEngine;

public class FadeFromBlack : MonoBehaviour {
	
	// Update is called once per frame
	public float alphaFadeValue = 1;
	public Texture2D blackTexture;
	public int updateCount = 0;
	/// <summary>
	/// The component removes itself once the overlay is fully transparent.
	/// </summary>
	void Update () {
		if(alphaFadeValue <= 0)
			Destroy(this);		
	}
	public void OnGUI () {
		GUI.color = new Color (1,1,1,alphaFadeValue);
		GUI.DrawTexture(new Rect (0,0,Screen.width,Screen.height),blackTexture);
		// Alpha falls by half of deltaTime per OnGUI call, so about two seconds at one call per
		// frame.
		if(updateCount > 3) // Overdraw only after ~0.05s. Looks better.
			alphaFadeValue -= Time.deltaTime/2;
		updateCount++;
	}
}
