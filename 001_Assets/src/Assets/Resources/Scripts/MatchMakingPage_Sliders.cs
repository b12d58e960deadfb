/*
 * Page holding a list of Slider rows. OnGUI draws the background first, then each slider in the
 * order added. Update hands pointer handling to every slider in the same order.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class MatchMakingPage_Sliders : MatchMakingPageBase
{
	protected UnityScript.Lang.Array m_Sliders;
	
	public MatchMakingPage_Sliders()
	{
		m_Sliders = new UnityScript.Lang.Array();
	}
	
	protected virtual void Add(Slider s)
	{
		m_Sliders.Add(s);
	}
	
	public override void OnGUI()
	{
		base.OnGUI();
		for (int i = 0; i < m_Sliders.length; i++)
		{
			Slider slider = (Slider)m_Sliders[i];
			slider.OnGUI();
		}
	}
	
	public override void Update()
	{
		for (int i = 0; i < m_Sliders.length; i++)
		{
			Slider slider = (Slider)m_Sliders[i];
			slider.Update();
		}
	}
}
