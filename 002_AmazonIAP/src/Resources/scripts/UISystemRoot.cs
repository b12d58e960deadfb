/*
 * Places this object under a parent orthographic camera so one local unit is one screen pixel,
 * with the origin at the screen's top-left and y growing downward; it re-applies whenever the
 * screen size changes.
 */
using UnityEngine;

public class UISystemRoot : MonoBehaviour {

	static GameObject _root = null;
	public static GameObject root
	{
		get {
			return UISystemRoot._root;
		}
	}

	private int screenWidth = 0;
	private int screenHeight = 0;
	private Camera _camera = null;	
	
	private void Start() 
	{
		if (transform.parent != null)
		{
			_camera = transform.parent.gameObject.camera;

			if (_camera != null && _camera.isOrthoGraphic == false) 
			{
				_camera = null;
				Debug.LogError("Camera is not orthographic!");
			}
		}
	
		
		if (_camera == null) 
		{
			Debug.LogError("Could not resolve camera object. UIRoot should be placed under an orthogonal camera!");
			return;
		}
		_root = gameObject;
		UpdateTransform();
	}
	
	private void UpdateTransform()
	{
		if (_camera != null)
		{
			// E.g. orthographic size 5 at 800x600: scale 10/600 ≈ 0.0167, position (-6.67, 5), so
			// pixel (800, 600) lands at (6.67, -5), the bottom-right corner.
			float invScaleY = (2.0f * _camera.orthographicSize) / Screen.height; 
			float invScaleX = invScaleY;
			
			
			float right = (float)Screen.width / Screen.height;
			right = right * (-_camera.orthographicSize);
			
			
			gameObject.transform.localPosition = new Vector3(right, _camera.orthographicSize, 0);
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localScale = new Vector3( invScaleX, -invScaleY, 1.0f);

			screenWidth = Screen.width;
			screenHeight = Screen.height;
		}
	}
	
	private void Update()
	{
		if (screenWidth != Screen.width || screenHeight != Screen.height)
		{
			UpdateTransform();
		}
	}	
}
