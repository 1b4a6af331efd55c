/*
 * Moves the hub between a menu view and a training view by blending camera pose, directional light
 * intensity and the men transform from their current values to one of two recorded SceneStates
 * over several frames. Each switch hides the leaving view's objects at once, shows the arriving
 * view's objects when the blend ends, changes the melody and starts the monster's own blend to its
 * matching pose. The context menu methods record the live scene into a state or apply one
 * instantly in the editor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HugSceneSelector : MonoBehaviour {
	public Transform tMen;
	public Transform tCam;
	[Header("Light")]
	public Light directLight;

	[Header("On Off Objects")]
	public GameObject[] objsOnOffMenu;
	public GameObject[] objsOnOffTrain;

	[Header("States")]
	public SceneState state1;
	public SceneState state2;

	public GameObject objMen;


	/// <summary>
	/// objMen stays visible during the blend back and is hidden only when it finishes; the mob's
	/// own blend starts alongside the scene's.
	/// </summary>
	public void SetSceneMenu(MobCharacteristics mob, System.Action onEndRoatate = null) {
		foreach(var o in objsOnOffTrain) {
			o.SetActive(false);
		}
		StartCoroutine(SetSceneCourutine(state1, ()=> {
			foreach(var o in objsOnOffMenu) {
				o.SetActive(true);
			}
			if(onEndRoatate != null)
				onEndRoatate();
			objMen.SetActive(false);
		}));
		mob.SetStateMenu();
	}

 	public void SetSceneTrain(MobCharacteristics mob, System.Action onEndRoatate = null) {
		foreach(var o in objsOnOffMenu) {
			o.SetActive(false);
		}

		// Shown before the blend starts, unlike the menu switch, which hides it after.
		objMen.SetActive(true);
		StartCoroutine(SetSceneCourutine(state2, ()=> {
			foreach(var o in objsOnOffTrain) {
				o.SetActive(true);
			}
			if(onEndRoatate != null)
				onEndRoatate();
		}));
		mob.SetStateTrain();
	}

	/// <summary>
	/// The start pose is captured at call time, so a switch started mid-blend begins from the
	/// in-between pose. onEndRoatate is called without a null check; both public entry points pass
	/// a lambda.
	/// </summary>
	IEnumerator SetSceneCourutine(SceneState state, System.Action onEndRoatate) {
		float k = 0;
		
		SceneState stateStart = new SceneState {
			camPosition = tCam.position,
			camRotation = tCam.rotation,
			lightIntensiv = directLight.intensity,
			menPosition = tMen.position,
			menRotation = tMen.rotation
		};

		SoundController.instance.ChangeMelody(state.nameSoundMelody);

		// k steps by 0.05, so the move lasts about 21 frames and float rounding may leave the last
		// Lerp short of 1; the lines after the loop set the exact target.
		while (k < 1) {
			tCam.position	  = Vector3.Lerp(stateStart.camPosition, state.camPosition, k);
			tCam.rotation     = Quaternion.Lerp(stateStart.camRotation, state.camRotation, k);
			directLight.intensity = Mathf.Lerp(stateStart.lightIntensiv, state.lightIntensiv, k);
			tMen.position     = Vector3.Lerp(stateStart.menPosition, state.menPosition, k);
			tMen.rotation 	  = Quaternion.Lerp(stateStart.menRotation, state.menRotation, k);

			// Yielding a non-null value waits one frame, so each blend step takes one frame.
			yield return true;
			k += 0.05f;
		}
		tCam.position = state.camPosition;
		tCam.rotation = state.camRotation;
		directLight.intensity = state.lightIntensiv;
		tMen.position = state.menPosition;
		tMen.rotation = state.menRotation;
		onEndRoatate();
	}

	[ContextMenu("RememberPos1")]
	void RememberPos1() {
		this.state1.camPosition = tCam.position;
		this.state1.camRotation = tCam.rotation;
		this.state1.lightIntensiv = directLight.intensity;
		this.state1.menPosition = tMen.position;
		this.state1.menRotation = tMen.rotation;
	}

	[ContextMenu("SetPos1")]
	void SetPos1() {
		objMen.SetActive(false);
		tCam.position = this.state1.camPosition;
		tCam.rotation = this.state1.camRotation;
		directLight.intensity = this.state1.lightIntensiv;
		tMen.position = this.state1.menPosition;
		tMen.rotation = this.state1.menRotation;
		foreach(var o in objsOnOffMenu) {
			o.SetActive(true);
		}

		foreach(var o in objsOnOffTrain) {
			o.SetActive(false);
		}
	}

	[ContextMenu("RememberPos2")]
	void RememberPos2() {
		this.state2.camPosition = tCam.position;
		this.state2.camRotation = tCam.rotation;
		this.state2.lightIntensiv = directLight.intensity;
		this.state2.menPosition = tMen.position;
		this.state2.menRotation = tMen.rotation;
	}

	[ContextMenu("SetPos2")]
	void SetPos2() {
		objMen.SetActive(true);
		tCam.position = this.state2.camPosition;
		tCam.rotation = this.state2.camRotation;
		directLight.intensity = this.state2.lightIntensiv;
		tMen.position = this.state2.menPosition;
		tMen.rotation = this.state2.menRotation;
		foreach(var o in objsOnOffMenu) {
			o.SetActive(false);
		}
		
		foreach(var o in objsOnOffTrain) {
			o.SetActive(true);
		}
	}
}
