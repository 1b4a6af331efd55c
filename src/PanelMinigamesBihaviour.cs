/*
 * Slides the panel of one element's lots: ShowPanel activates it at posHide and moves it to
 * posShow, HidePanel (also the close button) moves it back, and on reaching posHide it deactivates
 * and calls callBack. ChoicePanelToType switches the lots without moving.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The minigame lots of one element at a time; the panel slides in from posHide to posShow and
/// back, calling callBack once it is out.
/// </summary>
public class PanelMinigamesBihaviour : MonoBehaviour {
	public System.Action callBack;

	[Header("Lots")]
	public GameObject objLotsFire;
	public GameObject objLotsWater;
	public GameObject objLotsEarth;
	public GameObject objLotsArkan;

	public Button bClose;
	public Vector3 posShow;
	public Vector3 posHide;
	public float speed = 100;

	Vector3 posTarget;
	bool isMoving;

	void Awake() {
		bClose.onClick.AddListener(HidePanel);
	}

	void Update() {
		if (!isMoving) {
			return;
		}
		// speed is units per frame, since no frame time is applied: at 100, a 500-unit slide takes
		// five frames.
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, posTarget, speed);
		// MoveTowards lands exactly on the target, so the equality check ends the move.
		if (transform.localPosition == posTarget) {
			isMoving = false;
			if (posTarget == posHide) {
				gameObject.SetActive(false);
				if (callBack != null) {
					callBack();
				}
			}
		}
	}

	public void SetPanelToType(TypeElements type) {
		objLotsFire.SetActive(type == TypeElements.fire);
		objLotsWater.SetActive(type == TypeElements.water);
		objLotsEarth.SetActive(type == TypeElements.earth);
		objLotsArkan.SetActive(type == TypeElements.arkan);
	}

	public void ShowPanel(TypeElements type) {
		SetPanelToType(type);
		gameObject.SetActive(true);
		// Snapping to posHide first makes every show slide in from the same place.
		transform.localPosition = posHide;
		Move(posShow);
	}

	public void ChoicePanelToType(TypeElements type) {
		SetPanelToType(type);
	}

	public void HidePanel() {
		Move(posHide);
	}

	void Move(Vector3 pos) {
		posTarget = pos;
		isMoving = true;
	}

	public bool isMove() {
		return isMoving;
	}
}
