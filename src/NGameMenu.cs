using UnityEngine;

/// <summary>
/// The scene's game menu as other scripts see it: the one instance and the state it is in.
/// </summary>
public class NGameMenu : MonoBehaviour {
	public static NGameMenu Instance;

	public NGameMenuState State = NGameMenuState.Menu;

	protected virtual void Awake() {
		Instance = this;
	}

	public enum NGameMenuState {
		Menu,
		Pause,
		Loss,
		Win
	}
}
