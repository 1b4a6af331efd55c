/*
 * A minigame entry: info shows its text in the hub panel; play costs the current pet 5 hunger,
 * then loads its scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LotGameBihaviour : MonoBehaviour {
	public string gameSceneName;
	[Multiline]
	public string textInfo;

	public bool isSpecial;

	public void PressInfo() {
		HugBihaviour.instance.panelInfo.ShowInfo(textInfo);
	}

	public void PressPlay() {
		MobCharacteristics.currMob.AddHungry(-5);
		if (isSpecial) {
			SceneManager.LoadScene(gameSceneName);
		} else {
			CustomLevelLoader.LoadLevel(gameSceneName);
		}
	}

}
