/*
 * Gives a bone a damped spring motion. Each LateUpdate aims a target ahead of the bone's rest
 * pose, lowered by the size stored in PlayerPrefs, moves a tracked point toward it by blending
 * last frame's velocity with the new displacement, limits how far it trails and turns the bone to
 * look at it. The rest pose is snapshotted on the first LateUpdate and when the size changes.
 */
using UnityEngine;

class MTransform {
    private Quaternion rotation;
    private Vector3 position;

    public MTransform(Transform t) {
        Load(t);
    }

    public void Load(Transform t) {
        rotation = t.localRotation;
        position = t.localPosition;
    }

    public void RestoreTo(Transform t) {
        t.localRotation = rotation;
        t.localPosition = position;
    }
}

public class BreastPhysics : MonoBehaviour {
    private MTransform initialTransform;
    private Vector3 previousSpeed = Vector3.zero;
    private Vector3 lastFramePointAt;
    private bool initialised = false;
    private float distance = 0.05f;
    private float maxDist = 0.15f;
    private float breastSize;
    public float damping = 0.95f;

    public bool debugRender;

    /// <summary>
    /// Briefly puts the bone back in its rest pose to convert the local point to world space, then
    /// restores the current pose, leaving the transform as it was.
    /// </summary>
    private Vector3 CalcPointInOriginalTransform(Vector3 point) {
        MTransform currentTransform = new MTransform(this.transform);
        initialTransform.RestoreTo(this.transform);
        Vector3 position = this.transform.TransformPoint(point);
        currentTransform.RestoreTo(this.transform);
        return position;
    }

    /// <summary>
    /// The point the nipple should point towards if we were always in the original transform
    /// </summary>
    /// <returns></returns>
    private Vector3 CalcTarget() {
        return CalcPointInOriginalTransform(Vector3.forward * distance);
    }

    private void Init() {
        initialTransform = new MTransform(transform);
        lastFramePointAt = CalcTarget();
        previousSpeed = Vector3.zero;
        breastSize = BreastSize();

        initialised = true;
    }

    private float BreastSize() {
        // The default of 50 gives 0.5, and the down offset is then 0.5 * 0.2 = 0.1 units.
        float breastSize = PlayerPrefs.GetInt("GD_BoneMod_Breasts", 50) * .01f;
        return breastSize;
    }

    private Vector3 CalcDownForce() {
        return BreastSize() * Vector3.down * 0.2f;
    }

    private bool BreastSizeChanged() {
        return breastSize != BreastSize();
    }

    void LateUpdate() {
        if (!initialised) {
            Init();
        }
        if (BreastSizeChanged()) {
            // Resets to the rest pose first so Init snapshots the rest pose, not the current
            // turned one.
            initialTransform.RestoreTo(transform);
            Init();
        }

        Vector3 target = CalcTarget() + CalcDownForce();
        Vector3 currentSpeed = target - lastFramePointAt;
        float springStrength = damping * BreastSize(); // at higher breast sizes, it becomes quite high, leading to brittleness
        // With damping 0.95 and size 0.5 the weight is 0.475: v = 0.475 * previous velocity +
        // 0.525 * new displacement.
        Vector3 v = previousSpeed * springStrength + currentSpeed * (1 - springStrength);
        Vector3 wobblyPoint = lastFramePointAt + v;

        Vector3 maxStretch = wobblyPoint - target;
        // Stretch under 0.1 units skips the square root; stretch over maxDist is clamped, e.g. 0.2
        // becomes 0.15 in the same direction.
        if (maxStretch.sqrMagnitude > .01) {
            float mag = maxStretch.magnitude;
            if (mag > maxDist) {
                maxStretch.Normalize();
                maxStretch *= maxDist;
                wobblyPoint = target + maxStretch;
            }
        }

        transform.LookAt(wobblyPoint);

        lastFramePointAt = wobblyPoint;
        // The unclamped velocity is kept for the next frame even when the point was clamped.
        previousSpeed = v;

        if (debugRender || PlayerPrefs.GetInt("debug_physics", 0) == 1) {
            Debug.DrawLine(transform.position, wobblyPoint); // The point it actually wants to look at
            Debug.DrawLine(wobblyPoint, wobblyPoint + new Vector3(0, -.01f, 0), Color.blue); // Small indicator showing the actual coordinates of wobblyPoint
            Debug.DrawLine(target, target + new Vector3(0, .01f, 0), Color.green); // Small indicator showing the actual coordinates of target
        }
    }

    /// <summary>
    /// Returns true only when the component is newly added; a missing bone logs an error and an
    /// existing component is left alone.
    /// </summary>
    public static bool AddTo(string boneName) {
        GameObject bone = GameObject.Find(boneName);

        if (bone != null) {
            if (bone.GetComponent<BreastPhysics>() == null) {
                bone.AddComponent<BreastPhysics>();
                return true;
            }
            return false;
        }

        Debug.LogError("Breast bone " + boneName + " was not found.");
        return false;
    }
}
