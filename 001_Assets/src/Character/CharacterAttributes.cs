/*
 * Serializable character attribute type that adds nothing to GirlAttributes.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterAttributes : GirlAttributes
{
}
