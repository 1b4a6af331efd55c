/*
 * Runs the rune game's countdown clock. Two hands turn and progressLine fills as currTime drops
 * from startTime (120 s) toward zero; at zero the state switches to end and OnTimeOver fires. Fine
 * starts a penalty that burns fineTime of clock time at kSpeedUp speed, and secondLine then
 * shrinks to show the lost part. The signs row grows or shrinks one icon at a time through
 * coroutines. Pause and Resume switch the clock state, while OnPause and OnResume set a flag that
 * also freezes the coroutines.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TimerRunesBihaviour : MonoBehaviour {
	private enum ClockState {go, pause, fine, end};

	public Transform arrowHour, arrowMinutes;
	public Transform[] signs;
	private int iterSigns;
	private float speedRotate = 0.5f;
	private float startTime = 120f;
	private float fineTime = 20f;
	private ClockState state, fineState;
	private Vector3 startScale;
	public Image progressLine, secondLine;
	private float fineMoment;
	private float timeSecondLine;
	private float kSpeedUp = 20;
	private float currTime;
	[HideInInspector]
	public Action OnTimeOver;
	private bool isPause;

	private void Start() {
		// startScale is read before OnRestart zeroes every sign, so the grow animation has a full
		// size to reach.
		startScale = signs[0].localScale;
		OnRestart();
	}

	private void FixedUpdate() {
		if(isPause) return;

		if(state == ClockState.go) {
			arrowHour.Rotate(0, 0, -speedRotate);
			// The minute hand turns 12 times as fast as the hour hand: 0.5 and 6 degrees per fixed
			// step.
			arrowMinutes.Rotate(0, 0, -speedRotate * 12);
			currTime -= Time.deltaTime;
			progressLine.fillAmount = currTime / startTime;
			if(currTime <= 0) {
				state = ClockState.end;
				OnTimeOver();
			}
		} else if(state == ClockState.fine) {
			arrowHour.Rotate(0, 0, -speedRotate * kSpeedUp);
			arrowMinutes.Rotate(0, 0, -speedRotate * 12 * kSpeedUp);
			currTime -= Time.deltaTime * kSpeedUp;
			progressLine.fillAmount = currTime / startTime;
			if(currTime <= 0) {
				state = ClockState.end;
				OnTimeOver();
				StartCoroutine(DisableSecondLine()); //Coroutine
			}
			// Example: a penalty at currTime 100 ends at 80, about one second of real time at 20
			// times speed. It then restores the state saved in fineState.
			if(fineMoment - currTime >= fineTime) {
				state = fineState;
				StartCoroutine(DisableSecondLine());
			}
		}
	}

	public void IncriseNext() {
		if(iterSigns < signs.Length) 
			StartCoroutine(IncreaseScale()); //Coroutine
	}

	public void DecreaseNext() {
		if(iterSigns > 0)
			StartCoroutine(DecreaseScale()); //Coroutine
	}

	public void Pause() {
		// During a penalty only the saved state changes, so the penalty finishes before the pause
		// takes effect.
		if(state != ClockState.fine) state = ClockState.pause;
		else fineState = ClockState.pause;
	}

	public void Resume() {
		if(state != ClockState.fine) state = ClockState.go;
		else fineState = ClockState.go;
	}

	public void Fine() {
		fineState = state;
		state = ClockState.fine;
		fineMoment = currTime;
		timeSecondLine = currTime;
		secondLine.enabled = true;
		secondLine.fillAmount = timeSecondLine / startTime;
		iterSigns =0;

		foreach(var each in signs) {
			each.localScale = Vector3.zero;
		}
	}

	private IEnumerator DisableSecondLine() {
		while(timeSecondLine > currTime) {
			if(!isPause) {
				timeSecondLine -= Time.deltaTime * kSpeedUp;
				secondLine.fillAmount = timeSecondLine / startTime;
			}
			yield return new WaitForFixedUpdate();
		}
		secondLine.enabled = false;
	}
	
	private IEnumerator IncreaseScale() {
		float k = 0;

		// k steps by 0.1 per frame, so an icon takes about ten frames. While paused, the decrement
		// cancels the increment so k holds. iterSigns advances only after the animation ends.
		while(k < 1) {
			if(isPause) k -= 0.1f;
			else signs[iterSigns].localScale = Vector3.Lerp(Vector3.zero, startScale, k);
			yield return true;
			k += 0.1f;
		}
		iterSigns++;
	}

	private IEnumerator DecreaseScale() {
		iterSigns--;

		float k = 1;
		while(k > 0) {
			if(isPause) k -= 0.1f;
			else signs[iterSigns].localScale = Vector3.Lerp(Vector3.zero, startScale, k);
			yield return true;
			k -= 0.1f;
		}
		signs[iterSigns].localScale = Vector3.zero;
	}

	public void OnPause() {
		isPause = true;
	}

	/// <summary>
	/// A running penalty and an expired clock keep their state.
	/// </summary>
	public void OnResume() {
		isPause = false;
		if(state != ClockState.fine && state != ClockState.end) state = ClockState.go;
	}

	public void OnRestart() {
		foreach(var each in signs) {
			each.localScale = Vector3.zero;
		}
		iterSigns = 0;
		isPause= false;
		currTime = startTime;
		timeSecondLine = currTime;
		progressLine.fillAmount = currTime / startTime;
		secondLine.fillAmount = timeSecondLine / startTime;

		foreach(var each in signs) {
			each.localScale = Vector3.zero;
		}

		// A restarted clock waits in pause until Resume sets it going.
		state = ClockState.pause;
		arrowHour.transform.rotation = Quaternion.identity;
		arrowMinutes.transform.rotation = Quaternion.identity;
	}
}
