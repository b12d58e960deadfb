/*
 * Moves the main camera smoothly between five preset position and look-at pairs, each looking at a
 * point on the vertical axis through the origin. SetTargetPosition picks a preset and restarts the
 * blend from the current pose. Each Update then advances the clock, EvaluateCurve blends from the
 * previous pose toward the target, and PositionCamera applies the result. All state is static, so
 * one camera is driven at a time.
 */
using UnityEngine;

[System.Serializable]
public class FixedCamera {
  static public int POS_HEAD = 0;
  static public int POS_CHEST = 1;
  static public int POS_LEGS = 2;
  static public int POS_SHOES = 3;
  static public int POS_FULLBODY = 4;

  static private Vector3 m_PreviousPosition;
  static private Vector3 m_PreviousLookAt;
  static private Vector3 m_TargetPosition;
  static private Vector3 m_TargetLookAt;
  static private Vector3 m_CurrentPosition;
  static private Vector3 m_CurrentLookAt;
  static private float m_Time;
  static private float INTERPOLATION_TIME = 1f;

  static public void Initialise() {
    SetTargetPosition(POS_FULLBODY );
    // These assignments overwrite the blend start that StartInterpolating set, so the camera
    // starts at the full-body pose with no transition.
    m_PreviousPosition = m_TargetPosition;
    m_PreviousLookAt = m_TargetLookAt;
    m_CurrentPosition = m_TargetPosition;
    m_CurrentLookAt = m_TargetLookAt;
    m_Time = INTERPOLATION_TIME;
  }

  static public void EvaluateCurve() {
    float u = m_Time / INTERPOLATION_TIME;
    // Clamping holds the blend at the target once the one-second interpolation time has passed;
    // smoothstep then eases both ends, e.g. u=0.25 gives 0.15625.
    if( u > 1 )
      u = 1;
    u = u*u*(3-2*u);
    m_CurrentPosition = m_PreviousPosition + (m_TargetPosition - m_PreviousPosition) * u;
    m_CurrentLookAt = m_PreviousLookAt + (m_TargetLookAt - m_PreviousLookAt) * u;
  }

  static public void StartInterpolating() {
    m_PreviousPosition = m_CurrentPosition;
    m_PreviousLookAt = m_CurrentLookAt;
    m_Time = 0f;
  }

  static public void SetTargetPositionFrom(int idx, Vector3 CurrPos, Vector3 CurrTarget )
  {
	 // Seeding the current pose makes the blend start from the given camera pose rather than from
	 // the last evaluated one.
	 m_CurrentPosition = CurrPos;
	 m_CurrentLookAt = CurrTarget;
	 SetTargetPosition( idx );
  }

  static public void SetTargetPosition( int idx ) {
    Vector3 pos = new Vector3();
    Vector3 target = new Vector3();
    switch( idx ) {
      case 0:
        pos = new Vector3( -0.15f, 2.0f, 0.7f );
        target = new Vector3( 0f, 2.1f, 0f );
        break;
      case 1:
        pos = new Vector3( 0.2f, 1.6f, 0.9f );
        target = new Vector3( 0f, 1.6f, 0f );
        break;
      case 2:
        pos = new Vector3( -0.7f, 0.7f, 1.3f );
        target = new Vector3( 0f, 0.7f, 0f );
        break;
      case 3:
        pos = new Vector3( 0f, 0.5f, 1.5f );
        target = new Vector3( 0f, 0.5f, 0f );
        break;
      case 4:
        pos = new Vector3( 0.0f, 1.2f, 2.3f );
        target = new Vector3( 0f, 1.2f, 0f );
        break;
      // An unlisted index leaves both vectors at zero.
      default:
        CHK.DO( false, "Invalid body part index (*)" );
        break;
    }
    m_TargetPosition = pos;
    m_TargetLookAt = target;
    StartInterpolating();
  }

  // -------------------------------------------------------------------------

  static public void PositionCamera() {
    Camera.main.transform.position = m_CurrentPosition;
    Camera.main.transform.LookAt( m_CurrentLookAt );
  }

  static public void Update() {
    m_Time += Time.deltaTime;
    EvaluateCurve();
    PositionCamera();
  }
}
