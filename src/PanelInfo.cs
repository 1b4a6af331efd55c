/*
 * Shows a text by writing it into the info window and activating the panel; HideInfo deactivates
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelInfo : MonoBehaviour {
	public GameObject panel;
	public Text textInfo;

	public void ShowInfo(string str) {
		textInfo.text = str;
		panel.SetActive(true);
	}

	public void HideInfo() {
		panel.SetActive(false);
	}
}
