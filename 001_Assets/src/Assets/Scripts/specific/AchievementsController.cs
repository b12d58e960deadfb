/*
 * Runs the achievements scene. Start initialises the UI system before building the board and
 * detail modes, whose constructors add controls; it then registers them under the
 * Achievement_Modes ids and opens the board. Update ticks UI, then modes, every frame.
 */
using UnityEngine;
using Priralin;
using UnityEngine.SocialPlatforms;
using System;

[System.Serializable]
public class AchievementsController : MonoBehaviour
{
	private LogicController m_LogicController;
	
	public AchievementsController()
	{
	}
	
	public virtual void Start()
	{
		UISystem.Initialise();
		
		m_LogicController = new LogicController();
		m_LogicController.RegisterMode(new AchievementMode_Board(), Achievement_Modes.BoardMode);
		m_LogicController.RegisterMode(new AchievementMode_ShowItem(), Achievement_Modes.ShowItem);
		m_LogicController.SetLogicMode(Achievement_Modes.BoardMode);
	}
	
	public virtual void OnDisable()
	{
		// Pairs with the UISystem.Initialise call in Start.
		UISystem.Shutdown();
	}
	
	public virtual void Update()
	{
		UISystem.Update();
		
		m_LogicController.Update();
	}
	
	public virtual void Main()
	{
	}
}
