/*
 * Spawns signs onto lanes in random bursts. FixedUpdate runs a small state machine. State 0 picks
 * a burst pattern and length, states 1 to 3 spawn one step of that pattern, and state 10 waits
 * pauseCreate seconds before going back to lastState. When burstLength reaches zero, the pattern
 * ends and state 0 picks a new one. CreateSign places each sign at a lane's last child and
 * registers it in listAllSigns, which Pause, Resume and Restart walk to control every live sign.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CreaterBihaviour : MonoBehaviour {
	public Transform[] ways;
	public GameObject[] prefsSign;
	private List<SignMover> listAllSigns;
	private float pause = 0,
				  pauseCreate = 1;
	private int burstLength, rowNumber1, rowNumber2;
	private int state, lastState;
	private bool isPause = false;


	private void Start() {
		listAllSigns = new List<SignMover>();
	}

	private void FixedUpdate() {
		if(isPause)
			return;

		if(state == 0) {
			// Integer Range excludes the upper bound, so chanse is 0 to 99: 51 to 99 picks one
			// lane, 21 to 50 picks two neighbouring lanes, and 0 to 20 fills lanes 0, 1 and 2.
			var chanse = UnityEngine.Random.Range(0, 100);
			if(chanse > 50) { //MulityCreate
				burstLength = UnityEngine.Random.Range(1, 7);
				rowNumber1 = UnityEngine.Random.Range(0, ways.Length);
				state = 1;
			} else if(chanse > 20) { //DualCreate
				burstLength = UnityEngine.Random.Range(1, 5);
				rowNumber1 = UnityEngine.Random.Range(0, ways.Length);
				rowNumber2 = rowNumber1 + 1;
				// The second lane wraps: with three ways and rowNumber1 = 2, rowNumber2 becomes 3
				// and is reset to 0.
				if(rowNumber2 == ways.Length)
					rowNumber2 = 0;
				state = 2;


			} else { //Pins
				burstLength = UnityEngine.Random.Range(1, 5);
				state = 3;
			}
		} else if(state == 1) {
			if(burstLength > 0) {
				CreateSign(rowNumber1);

				pause = pauseCreate;
				state = 10;
				lastState = 1;
				burstLength--;
			} else {
				state = 0;
			}
		} else if(state == 2) {
			if(burstLength > 0) {
				CreateSign(rowNumber1);
				CreateSign(rowNumber2);

				pause = pauseCreate;
				state = 10;
				lastState = 2;
				burstLength--;
			} else {
				state = 0;
			}
		} else if(state == 3) {
			if(burstLength > 0) {
				// This pattern indexes ways 0 to 2 directly, so it needs at least three ways.
				CreateSign(0);
				CreateSign(1);
				CreateSign(2);

				pause = pauseCreate;
				state = 10;
				lastState = 3;
				burstLength--;
			} else {
				state = 0;
			}
		} else if(state == 10) {
			if(pause < 0) {
				state = lastState;
			} else {
				// Counts down in fixed-step time, so with pauseCreate = 1 each burst step is about
				// one second apart.
				pause -= Time.deltaTime;
			}
		}
	}

	private void CreateSign(int i) {
		int type;
		GameObject go;
		// Rolls 11 to 99 pick one of prefsSign[0..2] and rolls 0 to 10 pick prefsSign[3], so the
		// array needs at least four entries.
		if(UnityEngine.Random.Range(0, 100) > 10) {
			type = UnityEngine.Random.Range(0, 3);
			go = prefsSign[type];
		} else {
			go = prefsSign[3];
		}
		var signGo = Instantiate(go, ways[i].GetChild(ways[i].childCount - 1).position, Quaternion.identity);
		signGo.GetComponent<SignMover>().SetWay(ways[i], listAllSigns);
	}

	public void Pause() {
		isPause = true;
		foreach(var each in listAllSigns)
			each.Pause();
	}

	public void Resume() {
		isPause = false;
		foreach(var each in listAllSigns)
			each.Resume();
	}

	public void Restart() {
		// Iterates a copy because DestroyFalse removes each sign from listAllSigns, which would
		// break a foreach over the live list.
		var arr = listAllSigns.ToArray();
		foreach(var each in arr) {
			each.DestroyFalse();
		}
		listAllSigns = new List<SignMover>();
		isPause = false;
		state = 0;
	}
}
