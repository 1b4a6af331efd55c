/*
 * Loads the named scene through SceneManager, replacing the open one.
 */
using UnityEngine.SceneManagement;

public static class CustomLevelLoader {
	public static void LoadLevel(string name) {
		SceneManager.LoadScene(name);
	}
}
