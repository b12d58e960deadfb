/*
 * Drives the main camera in the character editor. It eases between fixed preset viewpoints and
 * lets touch or mouse input orbit, raise and zoom the view. All state is static: a previous,
 * current and target position and look-at, plus a timer. Each Update applies input to the target,
 * constrains it, blends from previous to target by elapsed time in EvaluateCurve, then
 * PositionCamera applies the current values. Initialise must run first. Every new target restarts
 * the blend from wherever the camera currently is.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class CharacterEditorCamera : BaseCamera {
    
    /// <summary>
    /// SetTargetPositionByName finds these presets by reflection, so each must stay a public static
    /// int field named "POS_" plus its suffix.
    /// </summary>
    [NonSerialized]
    public static int POS_HEAD = 0;
    
    [NonSerialized]
    public static int POS_CHEST = 1;
    
    [NonSerialized]
    public static int POS_LEGS = 2;
    
    [NonSerialized]
    public static int POS_SHOES = 3;
    
    [NonSerialized]
    public static int POS_FULLBODY = 4;
    
    [NonSerialized]
    public static int POS_EYES = 5;
    
    [NonSerialized]
    public static int POS_FACE = 6;
    
    [NonSerialized]
    public static int POS_BOOTIES = 7;
    
    /// <summary>
    /// Length of a full transition in seconds; EvaluateCurve divides by it.
    /// </summary>
    [NonSerialized]
    private static float INTERPOLATION_TIME = 1;
    
    [NonSerialized]
    public static bool allowMovement = true;
    
    [NonSerialized]
    private static Vector3 m_PreviousPosition;
    
    [NonSerialized]
    private static Vector3 m_PreviousLookAt;
    
    [NonSerialized]
    private static Vector3 m_TargetPosition;
    
    [NonSerialized]
    private static Vector3 m_TargetLookAt;
    
    [NonSerialized]
    private static Vector3 m_CurrentPosition;
    
    [NonSerialized]
    private static Vector3 m_CurrentLookAt;
    
    [NonSerialized]
    private static float m_Time;
    
    [NonSerialized]
    private static float m_PreviousPinchDistance;
    
    /// <summary>
    /// -1 matches no preset, so the first call with setOnce is never skipped.
    /// </summary>
    [NonSerialized]
    private static int m_LastSetPosition = -1;
    
    /// <summary>
    /// Decaying drag velocity that gives orbiting some inertia; see UpdateSmoothDelta.
    /// </summary>
    [NonSerialized]
    private static Vector2 m_SmoothDelta;
    
    [NonSerialized]
    private static Vector3 m_SavedPosition;
    
    [NonSerialized]
    private static Vector3 m_SavedLookAt;
    
    /// <summary>
    /// Lets the first frame after a pinch ends clear the drag velocity instead of orbiting with it.
    /// </summary>
    [NonSerialized]
    private static bool m_WasPinching;
    
    /// <summary>
    /// Previous, current and target all equal the full-body preset, and the timer starts already
    /// finished, so the camera begins there with no transition.
    /// </summary>
    public static void Initialise() {
        BaseCamera.Initialise();
        SetTargetPosition(CharacterEditorCamera.POS_FULLBODY,false);
        m_PreviousPosition = m_TargetPosition;
        m_PreviousLookAt = m_TargetLookAt;
        m_CurrentPosition = m_TargetPosition;
        m_CurrentLookAt = m_TargetLookAt;
        m_Time = CharacterEditorCamera.INTERPOLATION_TIME;
        m_SmoothDelta = Vector2.zero;
        CharacterEditorCamera.m_PreviousPinchDistance = 0;
    }
    
    public static void EvaluateCurve() {
        // Normalised progress clamped to 1, so the camera rests on the target once the timer
        // passes the duration; with a duration of 1 and m_Time 0.25, param is 0.25.
        float param = m_Time / CharacterEditorCamera.INTERPOLATION_TIME;
        if(!(param <= 1)) {
            param = 1;
        }
        // Smoothstep 3t²−2t³ gives zero speed at both ends; 0.25 becomes 0.0625·2.5 = 0.15625, and
        // 0.5 stays 0.5.
        param = param * param * (3 - 2 * param);
        m_CurrentPosition = m_PreviousPosition + (m_TargetPosition - m_PreviousPosition) * param;
        m_CurrentLookAt = m_PreviousLookAt + (m_TargetLookAt - m_PreviousLookAt) * param;
    }
    
    public static int GetLastSetPosition() {
        return m_LastSetPosition;
    }
    
    /// <summary>
    /// Snapshotting the current pose as the start means a target changed mid-transition continues
    /// smoothly from where the camera is, without jumping.
    /// </summary>
    public static void StartInterpolating() {
        m_PreviousPosition = m_CurrentPosition;
        m_PreviousLookAt = m_CurrentLookAt;
        m_Time = 0.0f;
    }
    
    /// <summary>
    /// Overrides the current pose first, so the new transition starts from the given pose rather
    /// than from the live one.
    /// </summary>
    public static void SetTargetPositionFrom(int idx, Vector3 CurrPos, Vector3 CurrTarget) {
        m_CurrentPosition = CurrPos;
        m_CurrentLookAt = CurrTarget;
        CharacterEditorCamera.SetTargetPosition(idx,false);
    }
    
    public static void SetTargetPosition(int idx, bool setOnce) {
        // With setOnce, asking again for the preset already chosen does nothing, so an ongoing
        // transition is not restarted.
        if(setOnce && idx == m_LastSetPosition) {
            return;
        }
        Vector3 Pos = default(Vector3);
        Vector3 Target = default(Vector3);
        if(idx == CharacterEditorCamera.POS_HEAD) {
            Pos = new Vector3(-0.15f,2,0.7f);
            Target = new Vector3(-0.1f,2.1f,0);
        } else {
            if(idx == CharacterEditorCamera.POS_CHEST) {
                Pos = new Vector3(0.2f,1.6f,0.9f);
                Target = new Vector3(-0.1f,1.6f,0);
            } else {
                if(idx == CharacterEditorCamera.POS_LEGS) {
                    Pos = new Vector3(-0.7f,0.7f,1.3f);
                    Target = new Vector3(-0.1f,0.7f,0);
                } else {
                    if(idx == CharacterEditorCamera.POS_SHOES) {
                        Pos = new Vector3(0,0.5f,1.5f);
                        Target = new Vector3(-0.1f,0.5f,0);
                    } else {
                        if(idx == CharacterEditorCamera.POS_FULLBODY) {
                            Pos = new Vector3(0,1.2f,2.3f);
                            Target = new Vector3(-0.1f,1.2f,0);
                        } else {
                            if(idx == CharacterEditorCamera.POS_EYES) {
                                Pos = new Vector3(-0.15f,2.2f,0.5f);
                                Target = new Vector3(-0.1f,2.3f,0);
                            } else {
                                if(idx == CharacterEditorCamera.POS_FACE) {
                                    Pos = new Vector3(0,2.15f,0.375f);
                                    Target = new Vector3(-0.1f,2.3f,0);
                                } else {
                                    if(idx == CharacterEditorCamera.POS_BOOTIES) {
                                        Pos = new Vector3(-1.19f,1.78f,-0.97f);
                                        Target = new Vector3(-0.1f,0.7f,0);
                                    } else {
                                        // If CHK.DO returns here, both Pos and Target remain the
                                        // zero vector and are still applied below.
                                        CHK.DO(false,"Invalid body part index (*)");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        m_LastSetPosition = idx;
        m_TargetPosition = Pos;
        m_TargetLookAt = Target;
        CharacterEditorCamera.StartInterpolating();
    }
    
    public static void SetTargetPositionByName(string idxName, bool setOnce) {
        // "HEAD" becomes "POS_HEAD", whose value is 0; matching is case-sensitive and only public
        // static fields are searched.
        idxName = "POS_" + idxName;
        BindingFlags POS_FLAGS = BindingFlags.Static | BindingFlags.Public;
        System.Reflection.FieldInfo field = typeof(CharacterEditorCamera).GetField(idxName, POS_FLAGS);
        if(!(field == null)) {
            int idx = (int)(field.GetValue(null));
            CharacterEditorCamera.SetTargetPosition(idx,setOnce);
        } else {
            Debug.LogError(("Couldn't find CharacterEditorCamera position: "+idxName));
        }
    }
    
    public static void PositionCamera() {
        Camera.main.transform.position = m_CurrentPosition;
        Vector3 target = m_CurrentLookAt;
        // Only the look-at height is clamped, to the base camera limits; the position itself is
        // used unchanged.
        target.y = Mathf.Clamp(target.y,s_LookAtMinHeight,s_LookAtMaxHeight);
        Camera.main.transform.LookAt(target);
    }
    
    public static bool IsPinching() {
        // Two or more touches, or the right mouse button, count as a pinch.
        bool result = Input.touchCount >= 2;
        if(!result) {
            result = (Input.GetMouseButton(1) == true);
        }
        return result;
    }
    
    public static float PinchDistance() {
        float result;
        // Returns 0 with fewer than two touches, which ModifyBasedOnPinch treats as having no
        // baseline.
        if(Input.touchCount > 1) {
            Vector2 touch0 = (Input.touches[0]).position;
            Vector2 touch1 = (Input.touches[1]).position;
            result = (touch0 - touch1).magnitude;
        } else {
            result = 0;
        }
        return result;
    }
    
    /// <summary>
    /// Vertical drag raises or lowers the target. Horizontal drag orbits around the look-at point:
    /// the real camera is briefly rotated to measure the offset, then restored, and only that
    /// offset moves the target. For example, a smoothed x of 100 becomes 20, and at deltaTime 0.02
    /// turns −12.8 degrees.
    /// </summary>
    public static void ModifyBasedOnInput() {
        Vector2 smoothedDelta = m_SmoothDelta;
        smoothedDelta *= 0.2f;
        m_TargetPosition.y = m_TargetPosition.y + smoothedDelta.y * Time.deltaTime;
        Transform cameraTransform = Camera.main.transform;
        Vector3 oldPos = cameraTransform.position;
        Quaternion oldRot = cameraTransform.rotation;
        cameraTransform.RotateAround(m_TargetLookAt,Vector3.up,-smoothedDelta.x * Time.deltaTime * 32.0f);
        Vector3 offset = (cameraTransform.position - oldPos);
        cameraTransform.rotation = oldRot;
        cameraTransform.position = oldPos;
        m_TargetPosition = m_TargetPosition + offset;
    }
    
    public static void UpdateSmoothDelta() {
        Vector2 newDelta = BaseCamera.DeltaTouch();
        // A stronger new drag replaces the velocity at once; otherwise it fades by 10% each frame,
        // e.g. 50, 45, 40.5.
        if(newDelta.sqrMagnitude > m_SmoothDelta.sqrMagnitude) {
            m_SmoothDelta = newDelta;
        } else {
            m_SmoothDelta *= 0.9f;
        }
    }
    
    public static void ModifyBasedOnPinch() {
        // Seeds the baseline on the first pinch frame, so that frame moves nothing.
        if(m_PreviousPinchDistance == 0) {
            m_PreviousPinchDistance = PinchDistance();
        }
        float dx;
        // In the editor, the right mouse button stands in for a pinch: vertical mouse movement
        // divided by 100 gives the zoom amount.
        if((Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) && Input.GetMouseButton(1)) {
            dx = (BaseCamera.DeltaTouch()).y / 100.0f;
        } else {
            dx = PinchDistance() - m_PreviousPinchDistance;
            dx *= 0.015f;
        }
        // Moves along the camera's local forward axis: spreading the fingers gives a positive dx,
        // and each frame's step is capped at 0.2 units.
        Vector3 step = (Camera.main.transform.localRotation) * new Vector3(0,0,dx);
        if(!(step.magnitude <= 0.2f)) {
            step.Normalize();
            step *= 0.2f;
        }
        m_TargetPosition = m_TargetPosition + step;
        m_PreviousPinchDistance = PinchDistance();
    }
    
    /// <summary>
    /// Keeps the target at least 0.3 units from the look-at point horizontally, pushing it outward.
    /// For example, a flat distance of 0.1 is pushed out by 0.2. Otherwise it keeps the target
    /// within 2.7 units in 3D by pulling it inward. The height is always held within [-1, 2.8].
    /// </summary>
    public static void ConstrainDistance() {
        Vector2 targetFlat = new Vector2(m_TargetPosition.x,m_TargetPosition.z);
        Vector2 lookFlat = new Vector2(m_TargetLookAt.x,m_TargetLookAt.z);
        Vector2 delta = targetFlat - lookFlat;
        float dist = delta.magnitude;
        if(!(dist >= 0.3f)) {
            delta.Normalize();
            delta *= 0.3f - dist;
            m_TargetPosition = m_TargetPosition + new Vector3(delta.x,0,delta.y);
        } else {
            Vector3 absoluteDelta = m_TargetLookAt - m_TargetPosition;
            float absoluteDist = absoluteDelta.magnitude;
            if(!(absoluteDist <= 2.7f)) {
                absoluteDelta.Normalize();
                absoluteDelta *= absoluteDist - 2.7f;
                m_TargetPosition = m_TargetPosition + absoluteDelta;
            }
        }
        m_TargetPosition.y = Mathf.Min(m_TargetPosition.y,2.8f);
        m_TargetPosition.y = Mathf.Max(m_TargetPosition.y,-1.0f);
    }
    
    public static void Update() {
        // While a HUD button is held, the camera stays frozen; only the touch-delta baseline is
        // refreshed, so releasing the button causes no jump.
        if(UITasks.HudButtonDown) {
            BaseCamera.UpdateDeltaTouch();
            return;
        }
        CharacterEditorCamera.UpdateSmoothDelta();
        for(int i = 0; i < (Input.touches).Length; i++) {
            // When a finger lifts, the delta baseline is reset so the remaining touch doesn't
            // register a large jump.
            if((Input.touches[i]).phase == TouchPhase.Ended) {
                BaseCamera.UpdateDeltaTouch();
                break;
            }
        }
        m_Time += Time.deltaTime;
        if(allowMovement) {
            if(!CharacterEditorCamera.IsPinching()) {
                if(!m_WasPinching) {
                    ModifyBasedOnInput();
                } else {
                    m_SmoothDelta = Vector2.zero;
                }
                m_PreviousPinchDistance = 0;
                m_WasPinching = false;
            } else {
                ModifyBasedOnPinch();
                m_WasPinching = true;
            }
        }
        // Constraining runs after input and before blending, so an out-of-range target is never
        // shown.
        CharacterEditorCamera.ConstrainDistance();
        CharacterEditorCamera.EvaluateCurve();
        CharacterEditorCamera.PositionCamera();
        BaseCamera.UpdateDeltaTouch();
        // Recorded every frame, so the next pinch compares against this frame's finger spacing.
        m_PreviousPinchDistance = CharacterEditorCamera.PinchDistance();
    }
    
    public static void SaveTargets() {
        m_SavedPosition = m_TargetPosition;
        m_SavedLookAt = m_TargetLookAt;
    }
    
    /// <summary>
    /// Restores only the targets without calling StartInterpolating, so the blend reuses the
    /// existing start pose and timer; if the timer has finished, the camera lands straight on the
    /// restored target next Update.
    /// </summary>
    public static void RestoreTargets() {
        m_TargetPosition = m_SavedPosition;
        m_TargetLookAt = m_SavedLookAt;
    }
}
