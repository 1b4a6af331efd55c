/*
 * Parallax: every unpaused frame each layer is set to its start position plus the camera's x shift
 * since Start times its factor, e.g. camera 10 units right with factor 0.5 puts the layer 5 right.
 * factors needs an entry for every layer.
 */
using UnityEngine;

/// <summary>
/// On the camera: the background layers follow the camera, each at its own factor.
/// </summary>
public class BackMover : MonoBehaviour {
	public Transform[] layers;
	public float[] factors;

	Vector3 camStart;
	Vector3[] layersStart;
	bool isPause;

	void Start() {
		camStart = transform.position;
		layersStart = new Vector3[layers.Length];
		for (int i = 0; i < layers.Length; i++) {
			layersStart[i] = layers[i].position;
		}
	}

	void Update() {
		if (isPause) {
			return;
		}
		var shift = transform.position - camStart;
		for (int i = 0; i < layers.Length; i++) {
			layers[i].position = layersStart[i] + new Vector3(shift.x * factors[i], 0, 0);
		}
	}

	public void Pause() {
		isPause = true;
	}

	public void Resume() {
		isPause = false;
	}

	public void Restart() {
		isPause = false;
		for (int i = 0; i < layers.Length; i++) {
			layers[i].position = layersStart[i];
		}
	}
}
