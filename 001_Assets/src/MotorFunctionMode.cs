/*
 * Base mode for motor functions, linking a logic mode to its owning function, that function's
 * character and the character's legacy Animation component. SetAnim resolves a clip name, starts
 * the clip and records its state. Update watches the playing time and calls AnimEndedCallback once
 * the clip length is reached; subclasses override that callback to change mode or chain clips. End
 * stops the clip and clears the recorded state.
 */
using System;

[Serializable]
public class MotorFunctionMode : LogicMode
{
	private float m_AnimTimer;
	
	private float m_AnimLength;
	
	private UnityEngine.AnimationState m_AnimState;
	
	private string m_AnimName;
	
	private int m_AnimLayer;
	
	public MotorFunctionMode()
	{
		m_AnimName = string.Empty;
	}
	public virtual MotorFunction GetMotorFunction()
	{
		return (MotorFunction)GetOwner();
	}
	public virtual Character GetCharacter()
	{
		MotorFunction motorFunction = (MotorFunction)GetOwner();
		return motorFunction.GetMotorSystem().GetCharacter();
	}
	/// <summary>
	/// Sets this mode's controller to Inactive, which is how a higher-priority function displaces
	/// this one.
	/// </summary>
	public virtual void ReleaseRequest()
	{
		base.SetLogicMode(LogicModeID.Inactive);
	}
	/// <summary>
	/// Reads config keys with suffixes 0, 1, 2 and so on, and stops at the first empty entry; a
	/// trimmed entry equal to animName disables head tracking for that clip.
	/// </summary>
	public virtual bool AnimAllowsHeadtracking(string animName)
	{
		for (int i = 0; i >= 0; i++)
		{
			string disabledAnim = Config.GetString("disable_headtracking_on_anim_" + i);
			if (disabledAnim.Length == 0 || disabledAnim == string.Empty)
			{
				return true;
			}
			disabledAnim = disabledAnim.Trim();
			if (disabledAnim == animName)
			{
				return false;
			}
		}
		return true;
	}
	public virtual bool SetAnim(string animName)
	{
		return SetAnim(animName, false, 0);
	}
	public virtual bool SetAnim(string animName, bool loopAnim)
	{
		return SetAnim(animName, loopAnim, 0);
	}
	public virtual bool SetAnim(string animName, bool loopAnim, int layer)
	{
		if (Game.GetDebugMenuEnabled())
		{
		}
		if (animName == null || animName.Length == 0)
		{
			UnityEngine.Debug.LogError("MotorFunction.SetAnim(null or \"\")");
			return false;
		}
		UnityEngine.GameObject gameObject = this.GetCharacter().GetGameObject();
		if (gameObject)
		{
			UnityEngine.AnimationState aS = gameObject.animation[animName];
			// When no clip has the exact name, this counts consecutive variants name_0, name_1,
			// and so on, then picks one at random. Example: with name_0 to name_2 present,
			// variantCount is 3 and Random.Range(0, 3) yields 0, 1 or 2.
			if (aS == null)
			{
				int variantCount = 0;
				int variant = 0;
				while (gameObject.animation[animName + "_" + variant] != null)
				{
					variantCount++;
					variant++;
				}
				if (variantCount > 0)
				{
					animName = animName + "_" + UnityEngine.Random.Range(0, variantCount);
					aS = gameObject.animation[animName];
				}
			}
			if (aS != null)
			{
				this.m_AnimState = aS;
				this.m_AnimState.wrapMode = ((!loopAnim) ? UnityEngine.WrapMode.Once : UnityEngine.WrapMode.Loop);
				this.m_AnimLength = this.m_AnimState.clip.length;
				this.m_AnimTimer = this.m_AnimLength - UnityEngine.Time.deltaTime;
				this.m_AnimName = animName;
				this.m_AnimLayer = layer;
				// Cross-fades only on layer 0, and only when a clip is already playing after an
				// earlier SetAnim; otherwise Play starts the clip outright and marks the character
				// as having an animation set.
				if (this.GetCharacter().m_WasAnimSet && gameObject.animation.isPlaying && layer == 0)
				{
					gameObject.animation.CrossFade(animName);
				}
				else
				{
					gameObject.animation.Play(animName);
					this.GetCharacter().m_WasAnimSet = true;
				}
				// Restarting at time zero lets Update's length check measure this playback,
				// including when the same clip is set again.
				gameObject.animation[animName].time = 0f;
				VOPlayer.AnimPlayedCallback(animName);
				// The head-tracking flag follows the config list for the clip just started.
				MotorTasks.AnimAllowsHeadtracking = this.AnimAllowsHeadtracking(animName);
				return true;
			}
			UnityEngine.Debug.LogError("Unable to find animation '" + animName + "'");
		}
		else
		{
			UnityEngine.Debug.LogError("Unable to find animation node");
		}
		UnityEngine.Debug.LogError("Failed setting anim " + animName);
		return false;
	}
	public virtual void StopAnim()
	{
		if (this.m_AnimState != null)
		{
			UnityEngine.GameObject gameObject = this.GetCharacter().GetGameObject();
			
			// Only clips on other layers are stopped explicitly; a layer-0 clip keeps playing, so
			// a later layer-0 SetAnim can cross-fade from it.
			if (this.m_AnimLayer != 0)
			{
				gameObject.animation.Stop(this.m_AnimName);
			}
			this.ClearState();
		}
	}
	public override void End(int NextMode)
	{
		this.StopAnim();
	}
	public virtual void AnimEndedCallback()
	{
	}
	public override void Update()
	{
		base.Update();
		if (this.m_AnimName != null && this.m_AnimName.Length > 0 && !(this.GetCharacter() == null) && this.GetCharacter().GetGameObject() != null && this.GetCharacter().GetGameObject().animation[this.m_AnimName] != null)
		{
			float animTime = this.GetCharacter().GetGameObject().animation[this.m_AnimName].time;
			// Fires on each Update in which the clip time has reached its length, until the
			// subclass switches mode or starts another clip.
			if (animTime >= this.m_AnimLength)
			{
				this.AnimEndedCallback();
			}
		}
	}
	public virtual UnityEngine.AnimationState AnimState()
	{
		return this.m_AnimState;
	}
	private void ClearState()
	{
		this.m_AnimLength = 0f;
		this.m_AnimTimer = 0f;
		this.m_AnimState = null;
		this.m_AnimName = string.Empty;
		this.m_AnimLayer = 0;
	}
}
