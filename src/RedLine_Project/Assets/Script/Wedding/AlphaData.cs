/*
 * Serializable record pairing a float TimeValue with a Color NextValue.
 */
using System;
using UnityEngine;

[ Serializable ]
public class AlphaData
{
	public AlphaData() { }

	public float TimeValue;
	public Color NextValue;
}
