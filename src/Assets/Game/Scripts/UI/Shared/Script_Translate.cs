/*
 * Serializable keyframe pairing a time with a two-component value.
 */
using System;
using UnityEngine;

[Serializable]
public class TranslateData
{
	public float TimeValue;
	public Vector2 NextValue;
}
