/*
 * Lets the user pan, dolly, zoom and orbit a camera around a target, which is the set object or
 * else the game character; Initialise must run first to store the camera. Each Update either only
 * resyncs the base input record, when a touch ended or the touch count dropped, or else moves the
 * camera, clamps horizontal distance to 1–4 m and height to 0.5–2.75 m, then aims it. Movement is
 * skipped while UITasks.HudButtonDown is set. The editor uses mouse buttons; other platforms use
 * touches, with two-finger pinch and twist.
 */
using UnityEngine;

using UnityScript.Lang;
using System;

[System.Serializable]
public class FreeCamera : BaseCamera {
  static private float s_MinDistance = 1f; // Meters
  static private float s_MaxDistance = 4f; // Meters
  static private float s_MaxHeight = 2.75f; // Meters
  static private float s_MinHeight = 0.5f; // Meters
  static private bool s_DoubleTouching = false;
  static private Vector2 s_PreviousDelta = Vector2.zero;
  static private Camera s_Camera;
  static private GameObject s_TargetGameObject;
  static private int s_PreviousTouchCount = 0;

  public static Camera GetCamera()
  {
    return s_Camera;
  }

  static public void Initialise( Camera camera ) {
    BaseCamera.Initialise();
    s_Camera = camera;
  }

  private static void UpdateMovement_Position() {
    // Pixels become meters at 0.01 each and are halved below, so a 100-pixel drag pans 0.5 m in
    // the camera's own plane.
    Vector2 Delta = BaseCamera.DeltaTouch() * s_MetersPerPixel;

    // This is to emulate the inertial system when the user take aways the finger.
    if (Input.touchCount == 0 && !Input.GetMouseButton(0)) {
      // The delta decays by 0.85 per frame, e.g. 1.0, 0.85, 0.7225, so the pan glides to a stop.
      s_PreviousDelta *= 0.85f;
      Delta = s_PreviousDelta;
    }
    else
      s_PreviousDelta = Delta;

    Vector3 DT = new Vector3(Delta.x*0.5f,Delta.y*0.5f,0);
    DT = s_Camera.transform.rotation * DT;
    s_Camera.transform.position = s_Camera.transform.position + DT;
  }

  private static void UpdateMovement_Distance() {
    Vector2 Delta = BaseCamera.DeltaTouch();
    var TargetPos = TargetPosition();
    Vector3 cameraPos = s_Camera.transform.position;
    Vector3 Dist = TargetPos - cameraPos;
    Dist.Normalize();
    // Vertical mouse movement dollies along the direction to the target; y is zeroed after
    // scaling, so a sloped view moves slightly less than the full amount.
    Dist = Dist * Delta.y * s_MetersPerPixel;
    Dist.y = 0;

    s_Camera.transform.position = cameraPos + Dist;
  }

  private static void UpdateMovement() {
    if( !Application.isEditor ) {
      UpdateMovement_iPhone();
    } else {
      int touchCount = BaseCamera.TouchCount();
      if (touchCount>0) {
        if (touchCount == 1)
          UpdateMovement_Position();
        else
          UpdateMovement_Distance();
      }
    }
  }

  private static void UpdateConstraints() {
    var targetPos = TargetPosition();
    targetPos.y = 0;
    var cameraPos = s_Camera.transform.position;
    cameraPos.y = 0;
    var Distance = cameraPos - targetPos;
    Distance.y = 0;
    // Distance is measured once on the flattened positions, and the min and max cases cannot both
    // apply; e.g. a distance of 0.6 pushes the camera 0.4 m outward.
    float dist = Distance.magnitude;

    // ---
    if( dist < s_MinDistance ) {
        Distance.Normalize();
        Distance = Distance * (s_MinDistance - dist);
        s_Camera.transform.position = s_Camera.transform.position + Distance;
    }

    // ---
    if( dist > s_MaxDistance ) {
      Distance.Normalize();
      Distance.y = 0;
      Distance = Distance * (dist - s_MaxDistance);
      s_Camera.transform.position = s_Camera.transform.position - Distance;
    }

    // ---
    if( s_Camera.transform.position.y < s_MinHeight ) {
      var lowPos = s_Camera.transform.position;
      lowPos.y = s_MinHeight;
      s_Camera.transform.position = lowPos;
    }

    // ---
    if( s_Camera.transform.position.y > s_MaxHeight ) {
      var highPos = s_Camera.transform.position;
      highPos.y = s_MaxHeight;
      s_Camera.transform.position = highPos;
    }
  }
  
  public static Vector3 ComputeLookAt() {
    Vector3 Eye = TargetPosition();
    Eye.y = s_Camera.transform.position.y;
    // The look point sits at the target's horizontal spot but at the camera's clamped height, so
    // the view stays level unless the camera is above 2.2 m or below 0.5 m.
    Eye.y = Mathf.Clamp(Eye.y, s_LookAtMinHeight, s_LookAtMaxHeight);
    return Eye;
  } 

  private static void UpdateLookAt() {
    s_Camera.transform.LookAt( ComputeLookAt() );
  }
  
  protected static void UpdateMovement_iPhone()
  {
	  // TouchCount counts mouse buttons, not Input touches.
	  if( BaseCamera.TouchCount() < 2 ) {
		  UpdateMovement_Position();
	  }
	  
    if( Input.touchCount == 2 ) {
      if( s_DoubleTouching ) {
        // We are not panning but zooming from the position
        var Distance0 = Input.touches[0].position - Input.touches[1].position;
        // The baseline comes from the previous frame, or from the first two-finger frame, which
        // only records positions.
        var Distance1 = s_PrevTouch0 - s_PrevTouch1;

        float dist = Distance0.magnitude - Distance1.magnitude;
        // Spreading the fingers by 50 pixels moves the camera 0.5 m along its forward axis;
        // pinching moves it back.
        s_Camera.transform.position = s_Camera.transform.position +
                                      s_Camera.transform.localRotation *
                                      new Vector3( 0, 0, dist * s_MetersPerPixel );       

        Vector3 direction = new Vector3(Distance0.x, Distance0.y, 0);
        direction.Normalize();
        Vector3 previousDirection = new Vector3(Distance1.x, Distance1.y, 0);
        previousDirection.Normalize();
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        float previousAngle = Mathf.Atan2(previousDirection.y, previousDirection.x) * Mathf.Rad2Deg;
        // DeltaAngle takes the shortest turn, e.g. 170 to -170 degrees is 20, and the orbit is 1.8
        // times the finger twist, applied about the world up axis through the origin.
        Quaternion q = Quaternion.AngleAxis(Mathf.DeltaAngle(previousAngle, angle)*1.8f, Vector3.up);
        s_Camera.transform.position = q*s_Camera.transform.position;

        BaseCamera.StoreTouchPositions();
      }
      else {
        s_DoubleTouching = true;
        BaseCamera.StoreTouchPositions();
      }
    } else {
      s_DoubleTouching = false;
    }
  }
  
  
  // -------------------------------------------------------------------------

  static public void Update() {
    int count = Input.touches.Length;
    for( int i=0; i < count; i++ ) {
      // A finished touch skips movement for this frame and leaves the previous touch count
      // unchanged.
      if( Input.touches[i].phase == TouchPhase.Ended ) {
        BaseCamera.UpdateDeltaTouch();
        return;
      }
    }
    
    // -----------------
    if (s_PreviousTouchCount > Input.touchCount) {
      BaseCamera.UpdateDeltaTouch();
      s_PreviousTouchCount = Input.touchCount;
    }
    else {
      if (!UITasks.HudButtonDown) {
        UpdateMovement();
        UpdateConstraints();
        UpdateLookAt();
      }
      // This runs after movement, so the next frame's delta is measured from this frame.
      BaseCamera.UpdateDeltaTouch();
      s_PreviousTouchCount = Input.touchCount;
  }
    // -----------------
  }

  public static void SetTargetGameObject( GameObject o ) {
    s_TargetGameObject = o;
  }

  public static Vector3 TargetPosition() {
    return s_TargetGameObject == null ? GameController.GetCharacter().GetGameObject().transform.position
                                      : s_TargetGameObject.transform.position;
  }
}
