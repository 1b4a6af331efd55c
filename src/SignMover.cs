/*
 * Moves one spawned sign down its lane's waypoints and removes it from the shared sign list when
 * it is destroyed. SetWay must run right after instantiation: it sets the lane, the starting
 * waypoint and isTrue, and registers the sign in the spawner's list. Each fixed step moves the
 * sign SPEED units toward nextPos, and the next waypoint is taken once a step leaves the position
 * unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class SignMover : MonoBehaviour {
	private List<SignMover> listAllSigns;
	public TypeSign type;
	public bool isTrue;
	public GameObject prefTrueDestroy;

	private Transform tWay;
	private Vector3 nextPos, newPos, lastPos;
	private int iterStep;
	private float scale;
	private float startDistY, currDistY;
	private bool isPause = false;

	private float SPEED = 0.11f;


	private void Start() {
		startDistY = transform.position.y - tWay.position.y;
	}

	public void SetWay(Transform t, List<SignMover> list) {
		tWay = t;
		iterStep = t.childCount - 1;
		nextPos = tWay.GetChild(iterStep).position;

		isTrue = type == tWay.GetComponent<SignButtonBihaviour>().typeSign;
		// typeArkan counts as belonging to every lane, as it also does in Catch.
		isTrue = isTrue || type == TypeSign.typeArkan;
		listAllSigns = list;
		listAllSigns.Add(this);
	}

	public bool Catch(TypeSign type) {
		return this.type == type || this.type == TypeSign.typeArkan;
	}

	private void FixedUpdate() {
		if(!isPause)
			MoveToPoint();
	}

	private void UpdateScale() {
		currDistY = transform.position.y - tWay.position.y;
		float s = scale + (1 - currDistY / startDistY) * 0.4f;
		transform.localScale = new Vector3(s, s, s);
	}

	public void DestroyTrue() {
		var effect = Instantiate(prefTrueDestroy, transform.position, Quaternion.identity);
		Destroy(effect, 1f);
		listAllSigns.Remove(this);
		Destroy(gameObject);
	}

	public void DestroyFalse() {
		listAllSigns.Remove(this);
		Destroy(gameObject);
	}

	public void DestroyFalse(float time) {
		listAllSigns.Remove(this);
		Destroy(gameObject, time);
	}

	private void MoveToPoint() {
		newPos = Vector3.MoveTowards(transform.position, nextPos, SPEED);
		if(newPos == lastPos) {
			nextPos = GetNextPos();
			newPos = Vector3.MoveTowards(transform.position, nextPos, SPEED);
		}
		transform.position = newPos;
		lastPos = newPos;
	}

	private Vector3 GetNextPos() {
		Vector3 tmpPos = Vector3.zero;
		// Waypoints run from the last child down to child 0, then the lane's own position, then
		// straight down to y = -10. The call after that destroys the sign.
		if(iterStep >= 0) {
			tmpPos = tWay.GetChild(iterStep).position;
		} else if(iterStep == -1) {
			tmpPos = tWay.position;
		} else if(iterStep == -2) {
			tmpPos = transform.localPosition;
			tmpPos = new Vector3(tmpPos.x, -10, tmpPos.z);
		} else {
			Destroy(gameObject);
		}
		iterStep--;
		return tmpPos;
	}

	public void Pause() {
		isPause = true;
	}

	public void Resume() {
		isPause = false;
	}
}
