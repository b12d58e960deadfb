// The game uses the logic framework both with `using SummerTime;` (Assets/Scripts/UI) and without it (every
// other file), so the namespace is imported for the whole game here.
global using SummerTime;

using System.Collections.Generic;
using UnityEngine;

namespace SummerTime
{
	// A state machine: holds LogicModes registered under int ids (LogicModeID, GameModes, ...) and runs the current one.
	public class LogicController
	{
		private Dictionary<int, LogicMode> m_Modes = new Dictionary<int, LogicMode>();
		private LogicMode m_CurrentMode;
		private int m_CurrentModeId = -1;

		public LogicController()
		{
		}

		public virtual bool Initialise()
		{
			return true;
		}

		public void RegisterMode(LogicMode mode, int modeId)
		{
			mode.SetOwner(this, modeId);
			m_Modes[modeId] = mode;
		}

		// Ends the current mode and begins the one registered under modeId, at once.
		public virtual bool SetLogicMode(int modeId)
		{
			LogicMode next;
			if (!m_Modes.TryGetValue(modeId, out next))
			{
				Debug.LogError(this + ": no mode registered with id " + modeId);
				return false;
			}
			int previousModeId = m_CurrentModeId;
			if (m_CurrentMode != null)
			{
				m_CurrentMode.End(modeId);
			}
			m_CurrentMode = next;
			m_CurrentModeId = modeId;
			next.Begin(previousModeId);
			return true;
		}

		public int CurrentModeId()
		{
			return m_CurrentModeId;
		}

		public LogicMode GetCurrentMode()
		{
			return m_CurrentMode;
		}

		public virtual void Update()
		{
			if (m_CurrentMode != null)
			{
				m_CurrentMode.Update();
			}
		}
	}
}
