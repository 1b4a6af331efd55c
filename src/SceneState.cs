/*
 * Serializable snapshot of light intensity, camera and men position and rotation, and a melody
 * sound name.
 */
using UnityEngine;

[System.Serializable]
public struct SceneState
{
	public float lightIntensiv;
	public Vector3 camPosition;
	public Quaternion camRotation;
	public Vector3 menPosition;
	public Quaternion menRotation;
	public string nameSoundMelody;
}
