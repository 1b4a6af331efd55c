/*
 * Keeps the score and lives of the tap game and reacts to the menu. Caught signs reach OnAddPoint,
 * which plays a sound, raises that element's score, pays one coin and feeds the pet's element
 * points. Missed or wrong signs reach OnCrash, which takes a life. Start wires the menu's pause,
 * resume and restart callbacks. OnRestart resets scores and lives, clears the signs and charges
 * the pet.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapGameBihaviour : MonoBehaviour {
	public MenuBihaviour menu;
	public CreaterBihaviour creater;
	[Header("Points")]
	public Text textHealsCount;
	public Text textPointWater;
	public Text textPointFire;
	public Text textPointEarth;
	public Text textPointArkan;

	private int pointsWater,
				pointsFire,
				pointsEarth,
				pointsArkan;
	private int healsCount = 10;


	private void Start() {
		menu.onPause = OnPause;
		menu.onResume = OnResume;
		menu.onRestart = OnRestart;
		RestartPoints();
	}

	private void Update() {
	}

	public void OnAddPoint(TypeSign type) {
			SoundController.instance.Play("correct");
			switch(type) {
				case TypeSign.typeWater:
					// An active potion raises the score gain to 2, but money and the pet's element
					// points still rise by exactly 1.
					if(CharacteristicTimer.instance.IsExistPotionWater()) pointsWater += 2; else pointsWater++;
					ShopBihaviour.AddMoney(1);
					textPointWater.text = pointsWater.ToString();
					MobCharacteristics.AddPointsElement(TypeElements.water, 1);
					break;

				case TypeSign.typeFire:
					if(CharacteristicTimer.instance.IsExistPotionFire()) pointsFire += 2; else pointsFire++;
					ShopBihaviour.AddMoney(1);
					textPointFire.text = pointsFire.ToString();
					MobCharacteristics.AddPointsElement(TypeElements.fire, 1);
					break;

				case TypeSign.typeEarth:
					if(CharacteristicTimer.instance.IsExistPotionEarth()) pointsEarth += 2; else pointsEarth++;
					ShopBihaviour.AddMoney(1);
					textPointEarth.text = pointsEarth.ToString();
					MobCharacteristics.AddPointsElement(TypeElements.earth, 1);
					break;

				case TypeSign.typeArkan:
					if(CharacteristicTimer.instance.IsExistPotionArkan()) pointsArkan += 2; else pointsArkan++;
					ShopBihaviour.AddMoney(1);
					textPointArkan.text = pointsArkan.ToString();
					MobCharacteristics.AddPointsElement(TypeElements.arkan, 1);
					break;
			}
	}

	public void OnCrash() {
		SoundController.instance.Play("fail");
		healsCount--;
		// At zero lives the spawner stops and the end panel opens after one second. Invoke finds
		// GameOver by name, so renaming the method breaks the call. Clamping keeps the displayed
		// lives from going below 0.
		if(healsCount <= 0) {
			creater.Pause();
			Invoke("GameOver", 1);
			healsCount = 0;
		}
		textHealsCount.text = healsCount.ToString();
	}

	private void GameOver() {
		StructPoints points;
		points.pWater = pointsWater;
		points.pFire = pointsFire;
		points.pEarth = pointsEarth;
		points.pArkan = pointsArkan;

		// Restart is offered only while the pet's hunger is at least 5.
		var isRestart = MobCharacteristics.currMob.hungryPercent >= 5;

		menu.ShowEndPanel(points, isRestart, OnRestart);
	}

	private void OnPause() {
		creater.Pause();

		// The same hunger rule as in GameOver decides whether the settings panel offers a restart.
		var isRestart = MobCharacteristics.currMob.hungryPercent >= 5;
		menu.ShowSettingPanel(isRestart);
	}

	private void OnResume() {
		creater.Resume();
	}

	private void RestartPoints() {
		pointsWater = 0;
		pointsFire = 0;
		pointsEarth = 0;
		pointsArkan = 0;
		healsCount = 10;
		textHealsCount.text = healsCount.ToString();
		textPointWater.text = pointsWater.ToString();
		textPointFire.text = pointsFire.ToString();
		textPointEarth.text = pointsEarth.ToString();
		textPointArkan.text = pointsArkan.ToString();
	}

	private void OnRestart() {
		RestartPoints();
		creater.Restart();
		// Each restart costs the pet 5 hunger and adds 5 mood, then saves.
		MobCharacteristics.currMob.AddHungry(-5);
		MobCharacteristics.currMob.AddMoodPercent(5);
		MobCharacteristics.currMob.Save();
	}
	private void OnGoHome() {
		CustomLevelLoader.LoadLevel("Home");
	}
}
