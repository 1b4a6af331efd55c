using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A monster's lot in the encyclopedia: locked until bought; pressing it opens the buy panel, or,
/// once bought, chooses it.
/// </summary>
public class PanelElementBihaviour : MonoBehaviour {
	public string header;
	public RawImage rawImage;
	public MonsterShopData monster;
	public PanelBuyBihaviour panelBuy;
	public GameObject objLock;
	public Button button;

	void Awake() {
		monster.Load();
		objLock.SetActive(!monster.monsterData.isBuy);
		button.onClick.AddListener(OnPress);
	}

	void OnPress() {
		if (monster.monsterData.isBuy) {
			Choice();
		} else {
			panelBuy.ShowBuyPanel(this, monster);
		}
	}

	public void UnLoced() {
		objLock.SetActive(false);
	}

	/// <summary>
	/// The pet screen opens with this monster's element.
	/// </summary>
	public void Choice() {
		HugBihaviour.lastElementType = monster.monsterData.type;
	}
}
