/*
 * Static input helpers shared by the camera classes, treating mouse buttons 0 and 1 as touches;
 * UpdateDeltaTouch must run once per frame after DeltaTouch is read, so the delta spans exactly
 * one frame.
 */
using UnityEngine;

[System.Serializable]
public class BaseCamera {
  static protected float s_LookAtMinHeight = 0.5f;
  static protected float s_LookAtMaxHeight = 2.2f;
  static protected float s_MetersPerPixel = 0.01f;
  static protected Vector2 s_PrevTouch0;
  static protected Vector2 s_PrevTouch1;
  static protected Vector3 m_PrevMousePos = new Vector3(-1, -1, -1);
  static protected int m_FramesDown = 0;

  static public void Initialise() {
    UpdateDeltaTouch();
  }

  static protected int TouchCount()
  {
    int result = 0;
    if (Input.GetMouseButton(0))
      result ++;
    if (Input.GetMouseButton(1))
      result ++;

    return result;
  }
  
  static protected void UpdateDeltaTouch()
  {
    m_PrevMousePos = Input.mousePosition;
    if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
      ++m_FramesDown;
    else
      m_FramesDown = 0;
  }

  /// <summary>
  /// The result is zero on the first frame of a press, which avoids a jump from a stale position;
  /// e.g. a previous position of (100,50) and a current one of (110,45) give (10,-5).
  /// </summary>
  static protected Vector2 DeltaTouch()
  {
    var result = new Vector2();
    if (m_FramesDown != 0)
    {
      result.x = Input.mousePosition.x - m_PrevMousePos.x;
      result.y = Input.mousePosition.y - m_PrevMousePos.y;
    }
    else
    {
      result.x = 0;
      result.y = 0;
    }
    return result;
  }

  static protected void StoreTouchPositions() {
    // Positions are kept only when there are exactly two touches, as the baseline for the pinch.
    if( Input.touchCount == 2 ) {
      s_PrevTouch0 = Input.touches[0].position;
      s_PrevTouch1 = Input.touches[1].position;
    }
  }
}
