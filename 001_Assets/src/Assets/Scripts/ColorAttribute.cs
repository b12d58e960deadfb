/*
 * Component that stores a single Color in its public field.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorAttribute : MonoBehaviour
{
	public Color color;
}
