/*
 * Shows a random sequence of runes with a torch, then checks the player tracing them by dragging.
 * In state show, runes play one after another, and each torch calls back EndShowRuna or
 * RepeatEndShowRuna when its rune ends. In state watch, the dragged torch follows the pointer and
 * EnterPoint tests each touched point against the current rune. State wait covers the success and
 * failure animations. listWatchRunes keeps the shown sequence and iterWatch the rune being traced.
 * The Action fields are invoked without null checks, so callers must assign them before ShowRunes.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class RuneShower : MonoBehaviour {
	private enum ShowerState {wait, show, watch};

	public GameObject prefTorch;
	[Header("Список рун")]
	public RunaData[] masRunes;
	[Header("Кординаты точек")]
	public Transform[] tPoints;
	private RunaData currRuna;
	private int runeIter;
	private int pointCounter;
	private float speedMove;
	private bool isTouch;
	private TorchBihaviour torch;
	private int countRunesShow;
	private List<RunaData> listWatchRunes;
	private int iterWatch;
	private bool isTorchExist;
	private bool isTrue, isTimeOver;
	[HideInInspector]
	public Action OnWatchRunesStart, OnShowRunaStart, OnRunaComplited, OnSequenceComplite;
	private bool isPause;
	private int repeatCountRunesShow;
	private ShowerState state;


	private void FixedUpdate() {
		if(isPause) return;

		if(state == ShowerState.watch && isTouch) {
			// If the previous torch was destroyed on release, its destroy callback is detached
			// before a new torch is spawned, so only the current torch can clear isTorchExist.
			if(!isTorchExist) {
				torch.onTorchDestroy = null;
				torch = GetTorch();
				torch.onTorchDestroy = ()=> isTorchExist = false;
				isTorchExist = true;
			}

			if(state == ShowerState.watch)
			{
				torch.blinkGreenEnd = OnBlinkGreenEnd;
				torch.blinkRedEnd = OnBlinkRedEnd;
			}

			var pos = Input.mousePosition;
			// z = 10 is the distance in front of the camera at which the pointer position is
			// projected into the world.
			pos = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 10));
			torch.SetPosition(pos);
		}
	}

	public void ShowRunes(int i = 1) {
		if(state != ShowerState.show) {
			state = ShowerState.show;
			countRunesShow = i;
			repeatCountRunesShow = i;
			listWatchRunes = new List<RunaData>();
			iterWatch = 0;
			EndShowRuna();
		}
	}

	public void RepeatRunes() {
		if(state != ShowerState.show) {
			state = ShowerState.show;
			countRunesShow = repeatCountRunesShow;
			iterWatch = 0;
			RepeatEndShowRuna();
		}
	}

	private void ShowNextRune(RunaData runa) {
		torch = GetTorch();
		isTorchExist = true;
		torch.onTorchDestroy = ()=> isTorchExist = false;
		torch.ShowRune(runa, EndShowRuna);
	}

	private void ShowRepeatRune(RunaData runa) {
		torch = GetTorch();
		isTorchExist = true;
		torch.onTorchDestroy = ()=> isTorchExist = false;
		torch.ShowRune(runa, RepeatEndShowRuna);
	}

	/// <summary>
	/// Each call picks one random rune, records it for checking and starts its torch. The torch
	/// calls back here when done, so i runes play in a chain before watch begins.
	/// </summary>
	private void EndShowRuna() {
		if(countRunesShow > 0) {
			var runa = masRunes[UnityEngine.Random.Range(0, masRunes.Length)];
			runa.ResetEnterNumbers();
			listWatchRunes.Add(runa);
			ShowNextRune(runa);
			countRunesShow--;
			OnShowRunaStart();
		} else {
			OnWatchRunesStart();
			state = ShowerState.watch;
		}
	}

	/// <summary>
	/// The count is decremented before indexing and counted from the end, so runes are replayed in
	/// the order they are checked: with 3 runes it shows index 0, 1, then 2.
	/// </summary>
	private void RepeatEndShowRuna() {
		if(countRunesShow > 0) {
			countRunesShow--;
			var runa = listWatchRunes[listWatchRunes.Count - 1 - countRunesShow];
			runa.ResetEnterNumbers();
			ShowRepeatRune(runa);
			OnShowRunaStart();
		} else {
			OnWatchRunesStart();
			state = ShowerState.watch;
		}
	}

	private TorchBihaviour GetTorch() {
		var go = Instantiate(prefTorch);
		go.transform.parent = transform;
		torch = go.GetComponent<TorchBihaviour>();
		torch.possPoints = tPoints;
		return torch;
	}

	private void OnRunaComplite() {
		OnRunaComplited();
		if(iterWatch == listWatchRunes.Count) {
			OnSequenceComplite();
		} else {
			listWatchRunes[iterWatch].ResetEnterNumbers();
			state = ShowerState.watch;
		}
	}


	public void OnDrag() {
		if(isTimeOver) return;

		if(state == ShowerState.watch) {
			isTouch = true;
		}
	}

	public void EnterPoint(int number) {
		// A touched point counts only while watching and only if the current rune accepts it. The
		// state then drops to wait, so drags and releases are ignored while the torch snaps to the
		// point.
		if(state == ShowerState.watch && listWatchRunes[iterWatch].CompareNextNumber(number)) {
			state = ShowerState.wait;
			isTouch = false;
			var pos = tPoints[listWatchRunes[iterWatch].GetLastNuber()].position;
			StartCoroutine(TorchTweakin(pos));
		}
	}

	private IEnumerator TorchTweakin(Vector3 pos) {
		// Moves 0.3 units per fixed step until exactly on the point, which MoveTowards reaches
		// without overshooting; a distance of 0.9 takes three steps. While paused it keeps
		// yielding without moving.
		while(torch.transform.position != pos) {
			if(!isPause) torch.SetPosition(Vector3.MoveTowards(torch.transform.position, pos, 0.3f));
			yield return new WaitForFixedUpdate();
		}
		iterWatch++;
		torch.BlinkGreen();
		OnRunaComplite();
		// isTrue marks a success: a release is not treated as a failure until OnBlinkGreenEnd
		// clears it.
		isTrue = true;
	}

	private void OnBlinkGreenEnd() {
		isTrue = false;
	}

	private void OnBlinkRedEnd() {
		state = ShowerState.watch;
	}

	public void OnUp() {
		if(state == ShowerState.watch) {
			Up();
		}
	}

	private void Up() {
		if(torch != null)
			torch.DestroyTorch();
		isTorchExist = false;
		isTouch = false;
		// A release before the current rune is matched resets its entered points and stays in wait
		// until the red blink ends, when OnBlinkRedEnd returns to watch.
		if(!isTrue) {
			listWatchRunes[iterWatch].ResetEnterNumbers();
            state = ShowerState.wait;
            torch.BlinkRed();
		}
	}

	public void TimeOver(Action gameOver) {
		isTimeOver = true;
		torch.Pause();
	}

	public bool IsShow() {
		return state == ShowerState.show;
	}

	public bool IsTouch() {
		return isTouch;
	}

	public void DestroyTorch() {
		if(torch != null) {
			torch.onTorchDestroy = null;
			Destroy(torch.gameObject);
		}
		isTorchExist = false;
		state = ShowerState.wait;
	}

	public void Pause() {
		isPause = true;
		if(isTorchExist) torch.Pause();
	}

	public void Resume() {
		isPause = false;
		if(isTorchExist) torch.Resume();
	}

	public void Restart() {
		isPause = false;
		isTimeOver = false;
		if(isTorchExist) {
			Destroy(torch.gameObject);
		}
		state = ShowerState.wait;
	}
}
