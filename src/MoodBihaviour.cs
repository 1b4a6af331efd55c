/*
 * Shows a mood percent as a fill bar and one of three face sprites; only bad mood turns the
 * mood-up signal on, and the other moods turn it off.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoodBihaviour : MonoBehaviour {
	public Image scale;
	public Image imMoodState;
	public GameObject moodUpSignalOn;
	public GameObject moodUpSignalOff;

	[Header("SpritesState")]
	public Sprite spriteMoodHappy;
	public Sprite spriteMoodNormal;
	public Sprite spriteMoodBad;

	// Use this for initialization
	void Start () {		
	}

	// Update is called once per frame
	void Update () {
	}

	[ContextMenu("SetMoodHappy")]
	void SetMoodHappy() {
		imMoodState.sprite = spriteMoodHappy;
		SignalUpOff();
	}

	[ContextMenu("SetMoodNormal")]
	void SetMoodNormal() {
		imMoodState.sprite = spriteMoodNormal;
		SignalUpOff();
	}

	[ContextMenu("SetMoodBad")]
	void SetMoodBad() {
		imMoodState.sprite = spriteMoodBad;
		SignalUpOn();
	}

	[ContextMenu("SignalUpOn")]
	void SignalUpOn() {
		moodUpSignalOn.SetActive(true);
		moodUpSignalOff.SetActive(false);
	}

	void SignalUpOff() {
		moodUpSignalOn.SetActive(false);
		moodUpSignalOff.SetActive(true);
	}

	/// <summary>
	/// Only hides the signal; the mood sprite stays as it is.
	/// </summary>
	public void OnSignalUpClick() {
		print("OnSignalUpDown");
		moodUpSignalOn.SetActive(false);
		moodUpSignalOff.SetActive(true);
	}

	/// <summary>
	/// Opens minigames only when the current pet's hunger is above 5.
	/// </summary>
	public void OnMoodUpClick() {
		if (MobCharacteristics.currMob.hungryPercent > 5) {
			HugBihaviour.instance.PressMiniGame();
		}
	}

	/// <summary>
	/// Thresholds on the 0..1 value: 67 gives 0.67, happy; 40 gives 0.4, normal; 20 gives 0.2, bad.
	/// The bar is skipped when no image is set.
	/// </summary>
	public void SetScaleValue(int percent) {
		float value = percent / 100f;
		if (scale != null) {
			scale.fillAmount = value;
		}

		if ( value > 0.66f) {
			SetMoodHappy();
		} else if (value > 0.33f) {
			SetMoodNormal();
		} else {
			SetMoodBad();
		}
	}
}
