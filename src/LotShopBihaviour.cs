/*
 * A lot's press does what its type names: food and potions take coins through
 * ShopBihaviour.RobMoney, gold packs go to the store by storeId and credit count coins in
 * OnBought, and no ads goes to Glob. The money label is refreshed after each press.
 */
using UnityEngine;
using UnityEngine.UI;
using DDD;

/// <summary>
/// A shop lot: food for the pet chosen at home, a potion, a gold pack from the store or no ads.
/// </summary>
public class LotShopBihaviour : MonoBehaviour {
	public TypePurchase type;
	public int price;
	public int count;
	public string storeId;
	public Button button;

	void Awake() {
		button.onClick.AddListener(OnPress);
	}

	public void OnPress() {
		switch (type) {
			case TypePurchase.eat:
				var monster = ShopBihaviour.currMonster;
				// Hunger is checked first, so no coins are taken when the pet is full.
				if (monster.hungryPercent < 100 && ShopBihaviour.RobMoney(price)) {
					monster.AddHungry(count);
				}
				break;
			case TypePurchase.potionAll:
			case TypePurchase.potionWater:
			case TypePurchase.potionFire:
			case TypePurchase.potionEarth:
			case TypePurchase.potionArkan:
				if (ShopBihaviour.RobMoney(price)) {
					CharacteristicTimer.instance.AddPotion(type);
				}
				break;
			case TypePurchase.purchaseGoldSmall:
			case TypePurchase.purchaseGoldMedium:
			case TypePurchase.purchaseGoldLarge:
				// No store item with this id means the press does nothing.
				var item = DDDStoreManager.Instance.FindItemByID(storeId);
				if (item != null) {
					DDDStoreManager.Instance.BuyItem(item, OnBought, OnFail);
				}
				break;
			case TypePurchase.purchaseAdvertNot:
				Glob.instanse.BuyNoADS();
				break;
		}
		// Store purchases finish later, so OnBought refreshes the label again once the coins are
		// added.
		ShowMoney();
	}

	void OnBought(DDDItemBase item) {
		ShopBihaviour.AddMoney(count);
		ShowMoney();
	}

	void OnFail(DDDItemBase item) {
		Debug.Log("LotShop buy failed " + item.id);
	}

	void ShowMoney() {
		ShopBihaviour.instance.textMoney.text = ShopBihaviour.money.ToString();
	}
}
