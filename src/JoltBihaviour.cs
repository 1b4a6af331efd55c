/*
 * Jolts its object for `frames` frames by a random offset of up to force on each axis, then puts
 * it back at the start. isJolt ignores calls mid-jolt, so the start is never a shaken position.
 * instance is the last one to Awake.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes its object for a moment and puts it back.
/// </summary>
public class JoltBihaviour : MonoBehaviour {
	public static JoltBihaviour instance;
	public float force = 0.3f;
	public int frames = 10;

	bool isJolt;

	void Awake() {
		instance = this;
	}

	public void Jolt() {
		if (!isJolt) {
			StartCoroutine(JoltCorutine());
		}
	}

	IEnumerator JoltCorutine() {
		isJolt = true;
		Vector3 start = transform.localPosition;
		for (int i = 0; i < frames; i++) {
			transform.localPosition = start + new Vector3(Random.Range(-force, force), Random.Range(-force, force), 0);
			yield return null;
		}
		transform.localPosition = start;
		isJolt = false;
	}
}
