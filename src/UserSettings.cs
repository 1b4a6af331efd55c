using UnityEngine;

/// <summary>
/// The user's sound settings, kept in PlayerPrefs; setting one raises its event.
/// </summary>
public static class UserSettings {
	public static event System.Action SoundVolumeChanged;
	public static event System.Action SoundChanged;

	/// <summary>
	/// 0..1, full volume until set.
	/// </summary>
	public static float SoundVolume {
		get { return PlayerPrefs.GetFloat("soundVolume", 1f); }
		set {
			PlayerPrefs.SetFloat("soundVolume", Mathf.Clamp01(value));
			if (SoundVolumeChanged != null) {
				SoundVolumeChanged();
			}
		}
	}

	public static bool SoundEnabled {
		get { return PlayerPrefs.GetInt("soundEnabled", 1) == 1; }
		set {
			PlayerPrefs.SetInt("soundEnabled", value ? 1 : 0);
			if (SoundChanged != null) {
				SoundChanged();
			}
		}
	}
}
