/*
 * Bit flags for motor resources that combine into masks: whole body 1, eyes 2, mouth 4.
 */
using System;

[Serializable]
public class MotorResources
{
	[NonSerialized]
	public static int WholeBody = 1;
	[NonSerialized]
	public static int Eyes = 2;
	[NonSerialized]
	public static int Mouth = 4;
	public MotorResources()
	{
	}
}
