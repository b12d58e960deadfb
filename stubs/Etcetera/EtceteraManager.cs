// Stand-in for Prime31 Etcetera's manager, which turns the native photo picker's answers into events: it is made
// when the photo prompt opens and tells on the next frame that the user cancelled.
using System;
using UnityEngine;

public class EtceteraManager : MonoBehaviour
{
#pragma warning disable 0067 // no photo is ever chosen here
	public static event Action<string> imagePickerChoseImageEvent;
#pragma warning restore 0067
	public static event Action imagePickerCancelledEvent;

	void Update()
	{
		Destroy(gameObject);
		if (imagePickerCancelledEvent != null)
			imagePickerCancelledEvent();
	}
}
