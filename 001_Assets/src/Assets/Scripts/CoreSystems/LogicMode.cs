/*
 * A LogicController state; RegisterMode sets its owner and id through SetOwner, and the owner's
 * SetLogicMode and Update then call Begin, End and Update.
 */
namespace SummerTime
{
	// One state of a LogicController.
	public class LogicMode
	{
		private LogicController m_Owner;
		private int m_Id;

		public LogicMode()
		{
		}

		internal void SetOwner(LogicController owner, int id)
		{
			m_Owner = owner;
			m_Id = id;
		}

		public virtual void Begin(int previousModeId)
		{
		}

		public virtual void End(int nextModeId)
		{
		}

		public virtual void Update()
		{
		}

		public bool SetLogicMode(int modeId)
		{
			// m_Owner is null until RegisterMode has run.
			return m_Owner.SetLogicMode(modeId);
		}

		public LogicController GetOwner()
		{
			return m_Owner;
		}

		public int GetId()
		{
			return m_Id;
		}
	}
}
