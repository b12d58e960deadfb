/*
 * Test harness that waits one second, then creates a Character with MotorTasks.OutfitIndex. Each
 * frame it updates the character and points the free camera at it, and it shuts the character down
 * at 20 seconds. Because t keeps growing, the character is never recreated.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterTest : MonoBehaviour
{
	private float t;
	private Character m_Character;

	// Use this for initialization
	public new virtual void Start()
	{
		t = 0;
		m_Character = null;
		FreeCamera.Initialise(Camera.main);
	}

	// Update is called once per frame
	public new virtual void Update()
	{
		t += Time.deltaTime;
		if(t >= 1)
		{
			if(t < 20)
			{
				if(m_Character == null)
				{
					m_Character = new Character(new CharacterAttributes(), MotorTasks.OutfitIndex);
				}
			}
			else
			{
				if(m_Character != null)
				{
					m_Character.Shutdown();
					m_Character = null;
				}
			}
		}
		if(m_Character != null)
		{
			Debug.Log("Updating character");
			m_Character.Update();
			FreeCamera.SetTargetGameObject(m_Character.GetGameObject());
			FreeCamera.Update();
		}
	}

	public new virtual void Main()
	{
	}
}
