/// <summary>
/// Plays the character's blink clip once and counts its length down each frame. When the count runs
/// out, control goes back to the Inactive mode, which waits before the next blink.
/// </summary>
[System.Serializable]
public class MFModeBlink_Active : MotorFunctionMode
{
	public UnityEngine.AnimationState m_AnimState;

	public float m_AnimLength;




	public MFModeBlink_Active()
	{
	}



	public override void Begin(int PreviousMode)
	{
		base.Begin(PreviousMode);
		UnityEngine.GameObject gameObject = GetCharacter().GetGameObject();
		if ((bool)gameObject)
		{
			m_AnimState = gameObject.animation["blink"];
			if (m_AnimState != null)
			{
				m_AnimState.layer = 11;
				m_AnimState.speed = 1;
				// Additive blending adds the eyelid motion to whatever body animation is playing
				// on other layers instead of replacing it.
				m_AnimState.blendMode = UnityEngine.AnimationBlendMode.Additive;
				m_AnimLength = m_AnimState.clip.length;
				gameObject.animation.Play("blink");
			}
			else
			{
				UnityEngine.Debug.LogError("Unable to find blink animation");
			}
		}
		else
		{
			UnityEngine.Debug.LogError("Unable to find animation node");
		}
	}



	public override void Update()
	{
		m_AnimLength -= UnityEngine.Time.deltaTime;
		// This also ends the blink when the count reaches exactly zero.
		if (!(m_AnimLength > 0))
		{
			SetLogicMode(LogicModeID.Inactive);
		}

	}
}
