using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the current monster's hunger, mood, level, training and progress to the next level, and
/// raises its level when the element points suffice.
/// </summary>
public class PanelCharacteristicBihaviour : MonoBehaviour {
	public Image imHungry;
	public Text textHungry;
	public MoodBihaviour mood;
	public Text textLevel;
	public Text textTrain;
	public Image imProgress;
	public Button bLevelUp;

	MonsterData monster;

	void Awake() {
		bLevelUp.onClick.AddListener(OnPressLevelUp);
	}

	/// <summary>
	/// Kept current while shown: training, play and the characteristic timer change the values.
	/// </summary>
	void Update() {
		if (monster != null) {
			SetCharacteristics(monster);
		}
	}

	public void SetCharacteristics(MonsterData data) {
		monster = data;
		imHungry.fillAmount = data.hungryPercent / 100f;
		textHungry.text = ((int)data.hungryPercent).ToString();
		mood.SetScaleValue((int)data.moodPercent);
		textLevel.text = data.level.ToString();
		textTrain.text = data.trainPercent + "%";

		int points = MobCharacteristics.GetPointsElement(data.type);
		imProgress.fillAmount = data.GetProgressTrain(points);
		bLevelUp.interactable = data.IsLevelUp(points);
	}

	void OnPressLevelUp() {
		monster.AddLevel();
		SetCharacteristics(monster);
		HugBihaviour.instance.textPoints.text = MobCharacteristics.GetPointsElement().ToString();
	}
}
