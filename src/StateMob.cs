/*
 * Serializable pose plus light intensity: a position, a rotation and a float.
 */
using UnityEngine;

[System.Serializable]
public struct StateMob
{
	public Vector3 position;
	public Quaternion rotation;
	public float lightIntensiv;
}
