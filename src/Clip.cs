/*
 * Serializable pairing of a string name with an AudioClip.
 */
using UnityEngine;

[System.Serializable]
public struct Clip
{
	public string name;
	public AudioClip clip;
}
