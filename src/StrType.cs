/*
 * Serializable pairing of a TypeCard value with a Sprite.
 */
using UnityEngine;

[System.Serializable]
public struct StrType
{
	public TypeCard type;
	public Sprite sprite;
}
