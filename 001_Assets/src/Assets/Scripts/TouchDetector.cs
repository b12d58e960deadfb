/*
 * Polls the primary mouse button each frame while interaction is allowed and reports swipes across
 * body parts and touched body parts to MotorTasks. Gesture state is static and is reset whenever
 * interaction turns back on.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchDetector
{
	[NonSerialized]
	private static float m_DownTime = 0;

	[NonSerialized]
	private static bool m_Active = false;

	[NonSerialized]
	private static bool m_WasDown = false;

	[NonSerialized]
	private static Vector3 m_InitialPosition = new Vector3(0, 0, 0);

	public static void DoUpdate()
  {
    if (MotorTasks.AllowInteraction)
    {
      if (!TouchDetector.m_Active)
      {
        Initialise();
        TouchDetector.m_Active = true;
      }
      UpdateActive();
    }
    else
    {
      TouchDetector.m_Active = false;
    }
  }

	public static void Initialise()
  {
    TouchDetector.m_DownTime = 0;
    TouchDetector.m_WasDown = false;
    TouchDetector.m_InitialPosition = new Vector3(0, 0, 0);
  }

	public static void UpdateActive()
  {
    if (Input.GetMouseButton(0))
    {
      if (!TouchDetector.m_WasDown)
      {
        TouchDetector.m_InitialPosition = Input.mousePosition;
        TouchDetector.m_WasDown = true;
        TouchDetector.m_DownTime = 0;
      }
      Vector3 StartPos = TouchDetector.m_InitialPosition;
      Vector3 EndPos = Input.mousePosition;
      int HitIndex = GameController.GetCharacter().DoCharacterAlignedLineCollision(StartPos, EndPos);
      if (HitIndex != -1 && TouchDetector.m_DownTime > 0)
      {
        // Distance is a fraction of screen width times 10, and speed divides it by hold time: half
        // the screen width in 0.2 s gives 5 and 25, passing both thresholds.
        float dist = (StartPos - EndPos).magnitude;
        float pixelsPerSecond = dist / Screen.width * 10;
        float speed = pixelsPerSecond / TouchDetector.m_DownTime;
        if (pixelsPerSecond > 4 && speed > 10)
        {
          MotorTasks.HitBodyPart = HitIndex;
          // 0 means the pointer moved left or stayed level, 1 means it moved right.
          MotorTasks.HitBodyPartDirection = StartPos.x >= EndPos.x ? 0 : 1;
          // Pushes hold time past 1 so the gesture resets below and the next held frame takes a
          // new start point.
          TouchDetector.m_DownTime++;
        }
      }
      TouchDetector.m_DownTime += Time.deltaTime;
      if (TouchDetector.m_DownTime > 1)
      {
        TouchDetector.m_WasDown = false;
        TouchDetector.m_DownTime = 0;
      }
    }
    else
    {
      TouchDetector.m_WasDown = false;
    }

    if (Input.GetMouseButton(0))
    {
      int InteractionIndex = GameController.GetCharacter().DoRaycast(Input.mousePosition);
      if (InteractionIndex != -1)
      {
        MotorTasks.TouchBodyPart = InteractionIndex;
      }
    }
  }
}
