using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene's game menu: the pause/settings panel and the end panel with the points. The game
/// sets onPause, onResume and onRestart; the pause button only raises onPause, so the game opens
/// the panel itself.
/// </summary>
public class MenuBihaviour : NGameMenu {
	public System.Action onPause;
	public System.Action onResume;
	public System.Action onRestart;

	public GameObject panelSetting;
	public GameObject panelEnd;
	public GameObject objButtonPause;

	[Header("EndPoints")]
	public Text textPoints;
	public Text textPointFire;
	public Text textPointWater;
	public Text textPointEarth;
	public Text textPointArkan;

	[Header("Buttons")]
	public Button bPause;
	public Button bResume;
	public Button bHome;
	public Button bSound;
	public Button[] bsRestart;

	System.Action onEndRestart;

	protected override void Awake() {
		base.Awake();
		bPause.onClick.AddListener(OnPressPause);
		bResume.onClick.AddListener(OnPressResume);
		bHome.onClick.AddListener(OnPressHome);
		bSound.onClick.AddListener(OnPressSound);
		foreach (var b in bsRestart) {
			b.onClick.AddListener(OnPressRestart);
		}
	}

	/// <summary>
	/// isRestart says whether the restart buttons can be pressed: a restart costs the pet 5 hunger.
	/// </summary>
	public void ShowSettingPanel(bool isRestart) {
		panelSetting.SetActive(true);
		SetRestart(isRestart);
		State = NGameMenuState.Pause;
	}

	public void ShowEndPanel(int points, bool isRestart) {
		textPoints.text = points.ToString();
		OpenEndPanel(isRestart, null);
	}

	public void ShowEndPanel(StructPoints points, bool isRestart, System.Action onRestart) {
		textPointFire.text = points.pFire.ToString();
		textPointWater.text = points.pWater.ToString();
		textPointEarth.text = points.pEarth.ToString();
		textPointArkan.text = points.pArkan.ToString();
		OpenEndPanel(isRestart, onRestart);
	}

	void OpenEndPanel(bool isRestart, System.Action onRestart) {
		onEndRestart = onRestart;
		panelEnd.SetActive(true);
		SetRestart(isRestart);
		State = NGameMenuState.Loss;
	}

	void SetRestart(bool isRestart) {
		foreach (var b in bsRestart) {
			b.interactable = isRestart;
		}
	}

	public void HideButtonPause() {
		objButtonPause.SetActive(false);
	}

	void Close() {
		panelSetting.SetActive(false);
		panelEnd.SetActive(false);
		State = NGameMenuState.Menu;
	}

	public void OnPressPause() {
		if (onPause != null) {
			onPause();
		}
	}

	public void OnPressResume() {
		Close();
		if (onResume != null) {
			onResume();
		}
	}

	/// <summary>
	/// The end panel's own action wins over onRestart when it was given one.
	/// </summary>
	public void OnPressRestart() {
		var action = onEndRestart ?? onRestart;
		onEndRestart = null;
		Close();
		objButtonPause.SetActive(true);
		if (action != null) {
			action();
		}
	}

	public void OnPressHome() {
		CustomLevelLoader.LoadLevel("Home");
	}

	public void OnSoundVolume(float volume) {
		UserSettings.SoundVolume = volume;
		SoundController.instance.SetVolumeSound(volume);
	}

	public void OnMelodyVolume(float volume) {
		SoundController.instance.SetVolumeMelody(volume);
	}

	public void OnPressSound() {
		UserSettings.SoundEnabled = !UserSettings.SoundEnabled;
	}
}
