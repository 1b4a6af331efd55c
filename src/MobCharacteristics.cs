/*
 * Per-monster component holding that monster's MonsterData, plus static per-element point counters
 * shared by all monsters and mirrored in PlayerPrefs under firePoints, waterPoints, earthPoints
 * and arkanPoints. The static currMob points at the data of whichever monster called SetCurr last,
 * and the point helpers without a type argument act on its element. Some methods re-read
 * PlayerPrefs before changing a counter, others use the in-memory value as it stands. It also
 * blends the monster and its light between two recorded poses when the scene switches views.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MobCharacteristics : MonoBehaviour {
	/// <summary>
	/// Null until some monster calls SetCurr; GetPointsElement() and AddPointsElement(int) read its
	/// type.
	/// </summary>
	public static MonsterData currMob = null;

	public IAttack iAttack;

	public string name;

	public MonsterData monsterData;

	public static int pointsFire = 0;
	public static int pointsEarth = 0;
	public static int pointsWater = 0;
	public static int pointsArkan = 0;

	public Light lightThis;
	public StateMob state1;
	public StateMob state2;

	/// <summary>
	/// Loads saved data, subscribes Load so each CharacteristicTimer correction reloads it, and
	/// centers the monster under its parent.
	/// </summary>
	public void Awake() {
		monsterData.Load();
		CharacteristicTimer.onCorrection += monsterData.Load;
		transform.localPosition = Vector3.zero;
		iAttack = this.GetComponentInChildren<IAttack>();
	}

	/// <summary>
	/// Removes the handler added in Awake so the static event stops reloading this destroyed
	/// monster's data.
	/// </summary>
	void OnDestroy() {
		CharacteristicTimer.onCorrection -= monsterData.Load;
	}

	public void SetCurr() {
		currMob = monsterData;
	}

	/// <summary>
	/// A monster counts as complete only at exactly level 5.
	/// </summary>
	public bool IsComplite() {
		return monsterData.level == 5;
	}

	/// <summary>
	/// Adds to the in-memory counter of the current pet's element without re-reading PlayerPrefs,
	/// then stores it; the overload with a type reads the stored value first.
	/// </summary>
	public static void AddPointsElement(int points) {
		switch(currMob.type) {
			case TypeElements.fire: pointsFire += points; PlayerPrefs.SetInt("firePoints", pointsFire); break;
			case TypeElements.water: pointsWater += points; PlayerPrefs.SetInt("waterPoints", pointsWater); break;
			case TypeElements.earth: pointsEarth += points; PlayerPrefs.SetInt("earthPoints", pointsEarth); break;
			case TypeElements.arkan: pointsArkan += points; PlayerPrefs.SetInt("arkanPoints", pointsArkan); break;
		}
	}

	/// <summary>
	/// Compares the in-memory counter of this monster's element; an element outside the four cases
	/// yields false.
	/// </summary>
	public bool IsContain(int points) {
		switch(monsterData.type) {
			case TypeElements.fire: return pointsFire >= points; 
			case TypeElements.water: return pointsWater >= points; 
			case TypeElements.earth: return pointsEarth >= points; 
			case TypeElements.arkan: return pointsArkan >= points; 
		}
		return false;
	}

	/// <summary>
	/// Subtracts from the in-memory counter with no floor, so it can go negative, unlike the static
	/// overload.
	/// </summary>
	public void RobPointsElement(int points) {
		switch (monsterData.type) {
			case TypeElements.fire: pointsFire -= points; PlayerPrefs.SetInt("firePoints", pointsFire); break;
			case TypeElements.water: pointsWater -= points; PlayerPrefs.SetInt("waterPoints", pointsWater); break;
			case TypeElements.earth: pointsEarth -= points; PlayerPrefs.SetInt("earthPoints", pointsEarth); break;
			case TypeElements.arkan: pointsArkan -= points; PlayerPrefs.SetInt("arkanPoints", pointsArkan); break;
		}
	}

	public static int GetPointsElement() {
		return GetPointsElement(currMob.type);
	}



	public static void AddPointsAll(int points) {
		pointsFire += points;
		PlayerPrefs.SetInt("firePoints", pointsFire);
		pointsWater += points;
		PlayerPrefs.SetInt("waterPoints", pointsWater);
		pointsEarth += points;
		PlayerPrefs.SetInt("earthPoints", pointsEarth);
		pointsArkan += points;
		PlayerPrefs.SetInt("arkanPoints", pointsArkan);
	}

	/// <summary>
	/// Refreshes the static counter from PlayerPrefs before returning it; a missing key reads as 0.
	/// </summary>
	public static int GetPointsElement(TypeElements type) {
		switch(type) {
			case TypeElements.fire: pointsFire = PlayerPrefs.GetInt("firePoints"); return pointsFire;
			case TypeElements.water: pointsWater = PlayerPrefs.GetInt("waterPoints"); return pointsWater;
			case TypeElements.earth: pointsEarth = PlayerPrefs.GetInt("earthPoints"); return pointsEarth;
			case TypeElements.arkan: pointsArkan = PlayerPrefs.GetInt("arkanPoints"); return pointsArkan;
		}
		return 0;
	}

	/// <summary>
	/// Reads the stored value, subtracts and clamps at zero before saving: stored 3 minus 5 saves
	/// 0.
	/// </summary>
	public static void RobPointsElement(TypeElements type, int count) {
		switch(type) {
			case TypeElements.fire: pointsFire = PlayerPrefs.GetInt("firePoints"); pointsFire -= count; 
									if(pointsFire < 0) pointsFire = 0;
									PlayerPrefs.SetInt("firePoints", pointsFire);
									break;
			case TypeElements.water: pointsWater = PlayerPrefs.GetInt("waterPoints"); pointsWater -= count; 
									if(pointsWater < 0) pointsWater = 0;
									PlayerPrefs.SetInt("waterPoints", pointsWater);
									break;
			case TypeElements.earth: pointsEarth = PlayerPrefs.GetInt("earthPoints"); pointsEarth -= count; 
									if(pointsEarth < 0) pointsEarth = 0;
									PlayerPrefs.SetInt("earthPoints", pointsEarth);
									break;					
			case TypeElements.arkan: pointsArkan = PlayerPrefs.GetInt("arkanPoints"); pointsArkan -= count; 
									if(pointsArkan < 0) pointsArkan = 0;
									PlayerPrefs.SetInt("arkanPoints", pointsArkan);
									break;
		}
	}

	/// <summary>
	/// Starts from the stored value, not the in-memory one: stored 10 plus 4 saves 14 whatever the
	/// static field held.
	/// </summary>
	public static void AddPointsElement(TypeElements type, int points) {
		switch(type) {
			case TypeElements.fire: pointsFire = PlayerPrefs.GetInt("firePoints"); pointsFire += points;
				PlayerPrefs.SetInt("firePoints", pointsFire);
			break;
			case TypeElements.water: pointsWater = PlayerPrefs.GetInt("waterPoints"); pointsWater += points;
				PlayerPrefs.SetInt("waterPoints", pointsWater);
				break;
			case TypeElements.earth: pointsEarth = PlayerPrefs.GetInt("earthPoints"); pointsEarth += points;
				PlayerPrefs.SetInt("earthPoints", pointsEarth);
				break;
			case TypeElements.arkan: pointsArkan = PlayerPrefs.GetInt("arkanPoints"); pointsArkan += points;
				PlayerPrefs.SetInt("arkanPoints", pointsArkan);
				break;
		}
	}

	/// <summary>
	/// Remember stores the live pose and light intensity into a state; the Set helpers apply a
	/// state at once.
	/// </summary>
	[ContextMenu("RememberState1")]
	public void RememberState1() {
		state1.position = transform.position;
		state1.rotation = transform.rotation;
		state1.lightIntensiv = lightThis.intensity;
	}

	[ContextMenu("RememberState2")]
	public void RememberState2() {
		state2.position = transform.position;
		state2.rotation = transform.rotation;
		state2.lightIntensiv = lightThis.intensity;
	}

	[ContextMenu("SetState1")]
	public void SetState1() {
		transform.position = state1.position;
		transform.rotation = state1.rotation;
		lightThis.intensity = state1.lightIntensiv;
	}

	[ContextMenu("SetState2")]
	public void SetState2() {
		transform.position = state2.position;
		transform.rotation = state2.rotation;
		lightThis.intensity = state2.lightIntensiv;
	}


	/// <summary>
	/// state2 is the training pose and state1 the menu pose; HugSceneSelector calls these when
	/// switching views.
	/// </summary>
	public void SetStateTrain() {
		StartCoroutine(SetTrainStateCorutine(state2));
	}

	public void SetStateMenu() {
		StartCoroutine(SetTrainStateCorutine(state1));
	}

	/// <summary>
	/// k steps by 0.08, about 13 frames, and the exact target is set after the loop.
	/// </summary>
	IEnumerator SetTrainStateCorutine(StateMob stateNew, System.Action endSet = null) {
		// The start pose is copied at call time, so the blend begins from wherever the monster is,
		// even mid-blend.
		StateMob state = new StateMob();
		state.position = transform.position;
		state.rotation = transform.rotation;
		state.lightIntensiv = lightThis.intensity;
		float k = 0;
		while (k < 1) {
			transform.position = Vector3.Lerp(state.position, stateNew.position, k);
			transform.rotation = Quaternion.Lerp(state.rotation, stateNew.rotation, k);
			lightThis.intensity = Mathf.Lerp(state.lightIntensiv, stateNew.lightIntensiv, k);
			yield return true;
			k += 0.08f;
		}
		transform.position = stateNew.position;
		transform.rotation = stateNew.rotation;
		lightThis.intensity = stateNew.lightIntensiv;
		if (endSet != null) {
			endSet();
		}
	}

	/// <summary>
	/// Returns the in-memory counters as they stand, unlike GetPointsElement(type), which reloads
	/// them first.
	/// </summary>
	public int GetPointsByElement(TypeElements type) {
		switch (type) {
			case TypeElements.fire: return pointsFire;
			case TypeElements.water: return pointsWater;
			case TypeElements.earth: return pointsEarth;
			case TypeElements.arkan: return pointsArkan;
		}
		return 0;
	}
}
