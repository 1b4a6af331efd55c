/*
 * A figure of target pieces: Start schedules their activation after timeActivate seconds, each
 * crashed piece passes through OnTargerCrash to onAddPoint, and the figure counts as complete once
 * no TargetBihaviour is left among its children. SlowDestroy shrinks it over about twenty frames,
 * calls done, then destroys it. Pause keeps each body's velocity by index and zeroes it; Resume
 * gives them back in the same order.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A figure of target pieces. Its pieces are activated once it has stood for a moment; every
/// crashed piece raises onAddPoint.
/// </summary>
public class FigureBihaviour : MonoBehaviour {
	public System.Action onAddPoint;
	public Transform tPosCam;
	public float timeActivate = 1;

	Vector2[] pauseVelocities;

	public Vector3 posCam {
		get { return tPosCam.position; }
	}

	void Start() {
		// Invoke finds ActivateTargets by its name string, so renaming that method stops the
		// activation.
		Invoke("ActivateTargets", timeActivate);
	}

	void ActivateTargets() {
		foreach (var target in GetComponentsInChildren<TargetBihaviour>()) {
			target.Activate();
		}
	}

	public void OnTargerCrash() {
		if (onAddPoint != null) {
			onAddPoint();
		}
	}

	/// <summary>
	/// True while any piece still moves.
	/// </summary>
	public bool CheckMove() {
		foreach (var rigid in GetComponentsInChildren<Rigidbody2D>()) {
			if (rigid.velocity.sqrMagnitude > 0.01f) {
				return true;
			}
		}
		return false;
	}

	public bool IsComplite() {
		return GetComponentsInChildren<TargetBihaviour>().Length == 0;
	}

	public void SlowDestroy(System.Action done) {
		StartCoroutine(SlowDestroyCorutine(done));
	}

	IEnumerator SlowDestroyCorutine(System.Action done) {
		Vector3 startScale = transform.localScale;
		for (float k = 0; k < 1; k += 0.05f) {
			// k grows by 0.05 a frame, so at k 0.5 the figure is at half its scale; k stops below
			// 1, so done runs before the scale reaches zero.
			transform.localScale = Vector3.Lerp(startScale, Vector3.zero, k);
			yield return null;
		}
		done();
		Destroy(gameObject);
	}

	public void Pause() {
		var rigids = GetComponentsInChildren<Rigidbody2D>();
		pauseVelocities = new Vector2[rigids.Length];
		for (int i = 0; i < rigids.Length; i++) {
			pauseVelocities[i] = rigids[i].velocity;
			rigids[i].velocity = Vector2.zero;
		}
	}

	public void Resume() {
		var rigids = GetComponentsInChildren<Rigidbody2D>();
		// The null check covers Resume without an earlier Pause; velocities pair with bodies only
		// by index.
		for (int i = 0; i < rigids.Length && pauseVelocities != null && i < pauseVelocities.Length; i++) {
			rigids[i].velocity = pauseVelocities[i];
		}
	}
}
