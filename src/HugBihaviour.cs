/*
 * Drives the pet hub: each element button has a ButtonData whose tElement holds that element's
 * monsters as children, and selection and arrows look for bought ones. SetCurrElement switches the
 * element, restores its remembered child, centers a bought pet and refreshes the panels; the
 * arrows start a slide that Update runs frame by frame. Static fields keep the element, child
 * index and view flag across scene loads, and Start loads or first saves all monster data before
 * the first selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HugBihaviour : MonoBehaviour {
	public static HugBihaviour instance;
	public HugSceneSelector sceneSelector;
	public TrainController trainController;
	public MenuBihaviour menu;
	public PanelCharacteristicBihaviour panelCharacteristics;
	public PanelInfo panelInfo;
	public PanelMinigamesBihaviour panelMinigames;

	public Camera camPet;

	public TypeShowMode typeShowMode;

	/// <summary>
	/// Element now selected; the Choice handlers compare against it.
	/// </summary>
	TypeElements typeElemets;
	public Image imElement;
	public Text textPoints;
	public Text textMoney;

	public GameObject[] objsArrows;

	[Header("Monsters")]
	public GameObject[] masMonstersArkan;

	[Header("ButtonData")]
	public ButtonData dFire;
	public ButtonData dWater;
	public ButtonData dEarth;
	public ButtonData dArkan;
	/// <summary>
	/// Static, so it survives scene loads; Start reopens this element.
	/// </summary>
	public static TypeElements lastElementType;

	[Header("Elements")]
	public Transform tFire;
	public Transform tWater;
	public Transform tEarth;
	public Transform tArkan;

	[Header("Buttons")]
	public Button bFire;
	public Button bWater;
	public Button bEarth;
	public Button bArkan;

	ButtonData currElement;

	/// <summary>
	/// iterElement is the child shown in the current tElement, oldIterElement the one sliding out
	/// and lastIterElement the last arrow pick; being static, they outlive a scene reload.
	/// </summary>
	static int iterElement = 0;
	static int oldIterElement = 0;
	static int lastIterElement = 0;

	Vector3 newPos;
	Vector3 posForOld;

	ButtonData tPrevButton;

	bool isFirstSet = true;

	TypeMove typeMove = TypeMove.stay;

	GameObject objElement;
	MobCharacteristics mobChars;

	Vector3 posScreen;

	private void Awake() {
		instance = this;
	}

	void Start () {
		textMoney.text = ShopBihaviour.money.ToString();

		bFire.onClick.AddListener(ChoiceFire);
		bWater.onClick.AddListener(ChoiceWater);
		bEarth.onClick.AddListener(ChoiceEarth);
		bArkan.onClick.AddListener(ChoiceArkan);

		// The first start (no stored key) marks it and saves every monster's data; later starts
		// load it.
		if (PlayerPrefs.GetInt("firstLoad") == 0) {
			PlayerPrefs.SetInt("firstLoad", 1);
			SaveAllDataMonsters();
		} else {
			LoadAllDataMonsters();
		}

		// Restores the last element; it must run before OffOnArrow, which reads currElement.
		switch(lastElementType) {
			case TypeElements.fire: SetCurrElement(dFire); break;
			case TypeElements.water: SetCurrElement(dWater); break;
			case TypeElements.earth: SetCurrElement(dEarth); break;
			case TypeElements.arkan: SetCurrElement(dArkan); break;
		}

		if (!IsOpenArkan()) {
			bArkan.interactable = false;
		}

		OffOnArrow();

	}

	/// <summary>
	/// Stops at the first bought arkan monster; iter reaches the array length only when none is
	/// bought, an empty array included.
	/// </summary>
	bool IsOpenArkan() {
		int iter = 0;
		for (; iter < masMonstersArkan.Length; iter++) {
			if (masMonstersArkan[iter].GetComponent<MobCharacteristics>().monsterData.isBuy) {
				break;
			}
		}
		return iter != masMonstersArkan.Length;
	}

	/// <summary>
	/// Arrows appear only with two or more bought monsters in the current element, since with one
	/// there is nothing to cycle to.
	/// </summary>
	void OffOnArrow() {
		
		int boughts = 0;
		for (int iter = 0; iter < currElement.tElement.childCount; iter++) {
			if (currElement.tElement.GetChild(iter).GetComponent<MobCharacteristics>().monsterData.isBuy) {
				boughts++;
			}
		} 

		if (boughts < 2) {
			foreach (var o in objsArrows) {
				o.SetActive(false);
			}
		} else {
			foreach (var o in objsArrows) {
				o.SetActive(true);
			}
		}
		
	}

#region Input
	/// <summary>
	/// Searches at most four children from iterElement onward, wrapping at childCount, and stops on
	/// a bought one or on the fourth try even if that one is unbought. With children 0 and 1
	/// unbought and 2 bought, starting at 0, the first two tries advance the index and the third
	/// stops on child 2. The pet is placed at x 15, made current and moved one unit toward the
	/// center; typeMove is not set, and SetCurrElement centers the pet right after its own call.
	/// </summary>
	void ChoiceBoughtPet() {
		for (int iter = 0; iter < 4; iter++) {
			objElement = currElement.tElement.GetChild(iterElement).gameObject;
			if (objElement.GetComponent<MobCharacteristics>().monsterData.isBuy || iter == 3) {
				break;
			} else {
				iterElement++;
				if (iterElement == currElement.tElement.childCount) {
					iterElement = 0;
				}
			}
		}

		objElement.SetActive(true);
		objElement.transform.localPosition = new Vector3(15f, 0f, 0f);
		mobChars = objElement.GetComponent<MobCharacteristics>();
		mobChars.SetCurr();
		panelCharacteristics.SetCharacteristics(MobCharacteristics.currMob);
		posForOld = new Vector3(-15, 0, 0);
		
		posScreen = Vector3.zero;
		Transform iNew = currElement.tElement.GetChild(iterElement);
		Transform iOld = currElement.tElement.GetChild(oldIterElement);
		
		newPos = Vector3.MoveTowards(iNew.localPosition, Vector3.zero, 1f);
		iNew.localPosition = newPos;
		
		iOld.localPosition = Vector3.MoveTowards(iOld.localPosition, posForOld, 1f);
		if (newPos == Vector3.zero) {
			typeMove = TypeMove.stay;
			iOld.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// While sliding, the incoming pet moves one unit per frame toward the center and the outgoing
	/// one toward posForOld, so from x 15 it takes 15 frames. MoveTowards lands exactly on zero,
	/// which ends the slide, hides the old pet and unblocks the arrows.
	/// </summary>
	void Update () {
		if (typeMove == TypeMove.move) {
			Transform iNew = currElement.tElement.GetChild(iterElement);
			Transform iOld = currElement.tElement.GetChild(oldIterElement);

			newPos = Vector3.MoveTowards(iNew.localPosition, Vector3.zero, 1f);
			iNew.localPosition = newPos;

			iOld.localPosition = Vector3.MoveTowards(iOld.localPosition, posForOld, 1f);
			if(newPos == Vector3.zero) {
				typeMove = TypeMove.stay;
				iOld.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Each element handler ignores a press on the active element; otherwise ChoiceBoughtPet runs
	/// on the element still current, then SetCurrElement switches.
	/// </summary>
	public void ChoiceFire() {
		if (typeElemets == TypeElements.fire) {
			return;
		}
		ChoiceBoughtPet();
		SetCurrElement(dFire);
	}

	public void ChoiceWater() {
		if (typeElemets == TypeElements.water) {
			return;
		}
		ChoiceBoughtPet();
		SetCurrElement(dWater);
	}

	public void ChoiceEarth() {
		if (typeElemets == TypeElements.earth) {
			return;
		}
		ChoiceBoughtPet();
		SetCurrElement(dEarth);
	}

	public void ChoiceArkan() {
		if (typeElemets == TypeElements.arkan) {
			return;
		}
		ChoiceBoughtPet();
		SetCurrElement(dArkan);
	}

	/// <summary>
	/// Steps the index back with wrap-around until a bought child is found: with three children, 0
	/// and 2 bought, and index 0, it goes to -1, wraps to 2 and stops. The new pet enters from x
	/// -15 while the old one leaves toward 15; PressRightArrow mirrors this.
	/// </summary>
	public void PressLeftArrow() {
		if (typeMove == TypeMove.move) {
			return;
		}

		oldIterElement = iterElement;
		do {
			iterElement--;
			if (iterElement == -1) {
				iterElement = currElement.tElement.childCount - 1;
			}
			objElement = currElement.tElement.GetChild(iterElement).gameObject;
		} while (!objElement.GetComponent<MobCharacteristics>().monsterData.isBuy);

		objElement.SetActive(true);
		objElement.transform.localPosition = new Vector3(-15f, 0f, 0f);
		mobChars = objElement.GetComponent<MobCharacteristics>();
		mobChars.SetCurr();
		panelCharacteristics.SetCharacteristics(MobCharacteristics.currMob);
		posForOld = new Vector3(15, 0, 0);
		typeMove = TypeMove.move;

		// Stored on the button too, so returning to this element reopens this pet.
		lastIterElement = iterElement;
		currElement.lastIter = iterElement;
	}

	public void PressRightArrow() {
		if (typeMove == TypeMove.move) {
			return;
		}


		oldIterElement = iterElement;
		do {
			iterElement++;
			if (iterElement == currElement.tElement.childCount) {
				iterElement = 0;
			}
			objElement = currElement.tElement.GetChild(iterElement).gameObject;
		} while (!objElement.GetComponent<MobCharacteristics>().monsterData.isBuy);

		objElement.SetActive(true);
		objElement.transform.localPosition = new Vector3(15f, 0f, 0f);
		mobChars = objElement.GetComponent<MobCharacteristics>();
		mobChars.SetCurr();
		panelCharacteristics.SetCharacteristics(MobCharacteristics.currMob);
		posForOld = new Vector3(-15, 0, 0);
		typeMove = TypeMove.move;
		posScreen = Vector3.zero;

		lastIterElement = iterElement;
		currElement.lastIter = iterElement;
	}

	/// <summary>
	/// Stores lastElementType before the check that drops the switch while the minigame panel is
	/// sliding, so even a dropped switch is what the next Start reopens. The old element's pet is
	/// hidden and the index comes from the button's lastIter before a bought pet is found and
	/// centered.
	/// </summary>
	void SetCurrElement(ButtonData dButton) {
		lastElementType = dButton.type;

		if (typeShowMode == TypeShowMode.minigames && panelMinigames.isMove()) {
			return;
		}

		typeElemets = dButton.type;

		if (currElement != null) {
			currElement.tElement.GetChild(iterElement).gameObject.SetActive(false);
		}


		iterElement = dButton.lastIter;
		currElement = dButton;
		currElement.ButtonOn();
		// On the first call the static index from an earlier visit overrides the button's, so a
		// reloaded scene shows the same pet.
		if (isFirstSet) {
			isFirstSet = false;
			iterElement = lastIterElement;
			dButton.lastIter = lastIterElement;
		}
		ChoiceBoughtPet();
		objElement = currElement.tElement.GetChild(iterElement).gameObject;
		objElement.SetActive(true);
		mobChars = objElement.GetComponent<MobCharacteristics>();
		objElement.transform.localPosition = Vector3.zero;
		// SetCurr must come before the panel and points updates below, which read
		// MobCharacteristics.currMob.
		mobChars.SetCurr();


		if (tPrevButton != null) {
			tPrevButton.transform.localScale = Vector3.one;
			tPrevButton.ButtonOff();
		}
		tPrevButton = dButton;
		tPrevButton.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

		if (typeShowMode == TypeShowMode.minigames) {
			panelMinigames.ChoicePanelToType(dButton.type);
		} else {
			panelMinigames.SetPanelToType(dButton.type);
		}
		panelCharacteristics.SetCharacteristics(MobCharacteristics.currMob);

		imElement.sprite = dButton.elementImage;
		textPoints.text = MobCharacteristics.GetPointsElement().ToString();

		CharacteristicTimer.instance.SetElement(currElement.type);

		OffOnArrow();
	}
#endregion


	/// <summary>
	/// After adding points and 5 mood, the points text shows the current pet's element, which may
	/// differ from type.
	/// </summary>
	public void AddPoint(TypeElements type, int count = 1) {
		MobCharacteristics.AddPointsElement(type, count);
		MobCharacteristics.currMob.AddMoodPercent(5);
		textPoints.text = MobCharacteristics.GetPointsElement().ToString();
		panelCharacteristics.SetCharacteristics(MobCharacteristics.currMob);
	}

	public void AddMoney(int i) {
		ShopBihaviour.AddMoney(i);
		textMoney.text = ShopBihaviour.money.ToString();
	}

	#region OnButtons
	public void PressTrain() {
		typeShowMode = TypeShowMode.trains;
	}

	public void PressMiniGame() {
		// The pet camera is off while the minigame panel shows; the callback turns it back on.
		panelMinigames.callBack = () => { camPet.enabled = true; };
		camPet.enabled = false;
		panelMinigames.ShowPanel(currElement.type);
		typeShowMode = TypeShowMode.minigames;
	}

	public void PressHung() {
		typeShowMode = TypeShowMode.feed;
	}

	public void ShowInfo(string str){
		panelInfo.ShowInfo(str);
	}

	public void OnGoEciclopedia(){
		CustomLevelLoader.LoadLevel ("Enciclopedia");
	}

	public void OnGoShop(){
		CustomLevelLoader.LoadLevel ("Shop");
	}

	public void OnPressSetting() {
		menu.ShowSettingPanel(false);
	}

	public void OnPressResume() {
		
	}

	public void TryTrain() {
		// Allowed only above 10 hunger and costs 10: a pet at 15 drops to 5, while one at 10
		// cannot train.
		if (MobCharacteristics.currMob.hungryPercent > 10) {
			MobCharacteristics.currMob.AddHungry(-10);
			OnSelectScene ();
		}
	}

	static bool isTrainView = false;

	[ContextMenu("Select Scene")]
	public void OnSelectScene() {
		if (isTrainView) {
			sceneSelector.SetSceneMenu (mobChars);
			isTrainView = false;
		} else {
			sceneSelector.SetSceneTrain (mobChars);
			trainController.iAttack = mobChars.iAttack;
			isTrainView = true;
		}
	}

	public void OnPressButtle() {
		CustomLevelLoader.LoadLevel("Map");
	}
	#endregion

	#region Save Load
	void SaveAllDataMonsters() {
		SaveDataByTransformElement(tFire);
		SaveDataByTransformElement(tWater);
		SaveDataByTransformElement(tEarth);
		SaveDataByTransformElement(tArkan);
	}

	void LoadAllDataMonsters() {
		LoadDataByTransformElement(tFire);
		LoadDataByTransformElement(tWater);
		LoadDataByTransformElement(tEarth);
		LoadDataByTransformElement(tArkan);
	}

	void LoadDataByTransformElement(Transform tElement) {
		for (int iter = 0; iter < tElement.childCount; iter++) 
			tElement.GetChild(iter).GetComponent<MobCharacteristics>().monsterData.Load();
	}

	void SaveDataByTransformElement(Transform tElement) {
		for (int iter = 0; iter < tElement.childCount; iter++)
			tElement.GetChild(iter).GetComponent<MobCharacteristics>().monsterData.Save();
	}
	#endregion


	/// <summary>
	/// Clears every stored key, including firstLoad, so the next Start saves all monster data
	/// again.
	/// </summary>
	[ContextMenu("ResetPlayerPrefs")]
	void ResetPlayerPrefs() {
		PlayerPrefs.DeleteAll();
	}


	public enum TypeShowMode {
		pets,
		feed,
		minigames,
		trains
	}

	[System.Serializable]
	public class ButtonData {
		public int lastIter = 0;
		public Sprite spriteOn;
		public Sprite spriteOff;
		public Sprite elementImage;
		public Button button;
		public Transform transform;
		public GameObject buttonObj;
		public Transform tElement;
		public TypeElements type;

		public void ButtonOn() {
			button.image.sprite = spriteOn;
		}

		public void ButtonOff() {
			button.image.sprite = spriteOff;
		}
	}

	enum TypeMove {
		stay,
		move
	}
}
