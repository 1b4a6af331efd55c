/*
 * A slingshot bullet: SetStart places it and makes its body kinematic, the pointer drags it within
 * maxPull of the start, and release launches it and calls the controller's Shot. Update then
 * watches it until it leaves the field or nearly stops, reporting only once because isEnd ends all
 * checks. Pause stores and zeroes the velocity; Resume puts it back.
 */
using UnityEngine;

/// <summary>
/// The crash game's bullet: pulled back with the pointer and let go, it flies against the pull.
/// It reports leaving the field (BulletOut) or coming to rest (BulletStop) once.
/// </summary>
public class BulletBihaviour : MonoBehaviour {
	public float maxPull = 5;
	public float force = 10;
	public float fieldSize = 100;

	GameControllerCrash controller;
	Rigidbody2D rigid;
	Vector3 posStart;
	Vector3 posFigure;
	Vector2 pauseVelocity;
	bool isDrag;
	bool isShot;
	bool isEnd;
	bool isPause;

	public void SetStart(Transform tStart, Vector3 figurePos, GameControllerCrash controller) {
		this.controller = controller;
		posStart = tStart.position;
		posFigure = figurePos;
		transform.position = posStart;
		rigid = GetComponent<Rigidbody2D>();
		rigid.isKinematic = true;
	}

	public void OnMouseDown() {
		if (!isShot && !isPause) {
			isDrag = true;
		}
	}

	public void OnMouseUp() {
		if (!isDrag) {
			return;
		}
		isDrag = false;
		isShot = true;
		rigid.isKinematic = false;
		// Launch velocity is the offset back to the start times force: dropped 3 units left and 1
		// below the start, it flies at (30, 10) with force 10.
		rigid.velocity = (posStart - transform.position) * force;
		controller.Shot();
	}

	void Update() {
		if (isPause || isEnd) {
			return;
		}
		if (isDrag) {
			var pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			var pull = new Vector3(pos.x - posStart.x, pos.y - posStart.y, 0);
			if (pull.magnitude > maxPull) {
				pull = pull.normalized * maxPull;
			}
			transform.position = posStart + pull;
		} else if (isShot) {
			var pos = transform.position;
			// Out means farther sideways than the figure's distance plus fieldSize, or farther up
			// or down than fieldSize.
			if (Mathf.Abs(pos.x - posStart.x) > Mathf.Abs(posFigure.x - posStart.x) + fieldSize || Mathf.Abs(pos.y - posStart.y) > fieldSize) {
				isEnd = true;
				controller.BulletOut(gameObject);
			} else if (rigid.velocity.sqrMagnitude < 0.01f) {
				isEnd = true;
				controller.BulletStop();
			}
		}
	}

	public void Pause() {
		isPause = true;
		pauseVelocity = rigid.velocity;
		rigid.velocity = Vector2.zero;
	}

	public void Resume() {
		isPause = false;
		rigid.velocity = pauseVelocity;
	}
}
