// The shop and encyclopedia scenes, built in code by the player (the host's part).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Wraps a new tab button as ButtonData whose on and off sprites come from Blank with the tab's
	/// name, so "bTabEat" gets "bTabEatOn" and "bTabEatOff".
	/// </summary>
	static ShopPanelButtonBihaviour.ButtonData Tab(string name, GameObject parent)
	{
		var button = Btn(name, parent);
		return new ShopPanelButtonBihaviour.ButtonData
		{
			image = button.image, tButton = button.transform, button = button, spriteOn = Blank(name + "On"), spriteOff = Blank(name + "Off"),
		};
	}

	/// <summary>
	/// Builds one shop lot with its purchase type, price, count and store id, a buy button named
	/// "b" plus the lot name, and an info button named "bInfo" plus the name. Count defaults to 0
	/// and store id to null.
	/// </summary>
	static Transform Lot(string name, GameObject parent, TypePurchase type, int price, string info, int count = 0, string storeId = null)
	{
		var lot = Add<LotShopBihaviour>(name, parent);
		(lot.type, lot.price, lot.count, lot.storeId) = (type, price, count, storeId);
		// LotShopBihaviour.Awake subscribes OnPress to this button, so it must be assigned before
		// Awake runs; when the scene is built through the engine's loader, Awake waits until the
		// builder returns.
		lot.button = Btn("b" + name, lot.gameObject);
		// The info text is captured now, but ShopBihaviour.instance is read only when the button
		// is pressed.
		Btn("bInfo" + name, lot.gameObject, () => ShopBihaviour.instance.ShowInfo(info));
		return lot.transform;
	}

	static void Shop()
	{
		MainCamera("Camera", new Vector3(0, 0, -10));
		var canvas = Obj("Canvas");
		Timer(canvas);
		Sound("shop");
		var shop = Add<ShopBihaviour>("Shop", canvas);
		shop.textMoney = Label("TextMoney", canvas);
		shop.panelInfo = Add<PanelInfo>("PanelInfo", canvas);
		shop.panelInfo.panel = Obj("PanelInfoWindow", shop.panelInfo.gameObject, false);
		shop.panelInfo.textInfo = Label("TextInfo", shop.panelInfo.panel);
		Btn("bCloseInfo", shop.panelInfo.panel, shop.HidenInfo);
		Btn("bHome", canvas, () => CustomLevelLoader.LoadLevel("Home"));
		Caption("CaptionShop", canvas, "SHOP");

		var tabs = Add<ShopPanelButtonBihaviour>("Tabs", canvas);
		(tabs.buttonEat, tabs.buttonPotion, tabs.buttonInap) = (Tab("bTabEat", canvas), Tab("bTabPotion", canvas), Tab("bTabInap", canvas));
		tabs.objPanelEat = Obj("PanelEat", canvas);
		tabs.objPanelPotion = Obj("PanelPotion", canvas, false);
		tabs.objPanelInap = Obj("PanelInap", canvas, false);
		// The eat panel is the current one; the potion panel is set as the previous one and parked
		// 300 units above.
		tabs.tCurrPanel = tabs.objPanelEat.transform;
		tabs.tPrevPanel = tabs.objPanelPotion.transform;
		tabs.tPrevPanel.localPosition = new Vector3(0, 300, 0);
		// For food, count is the hunger the pet gains, so 10 coins buy 20 points, as the info text
		// says.
		Lot("LotEat", tabs.objPanelEat, TypePurchase.eat, 10, "Food: fills your pet's hunger by 20.", 20);

		var potions = Add<PanelPotionBihaviour>("Potions", tabs.objPanelPotion);
		(potions.posLeft, potions.posRight) = (new Vector3(-600, 0, 0), new Vector3(600, 0, 0));
		potions.mastLot = new[]
		{
			Lot("LotPotionAll", potions.gameObject, TypePurchase.potionAll, 50, "Doubles the points of every element for 5 minutes."), Lot("LotPotionFire", potions.gameObject, TypePurchase.potionFire, 20, "Doubles the fire points for 5 minutes."),
			Lot("LotPotionWater", potions.gameObject, TypePurchase.potionWater, 20, "Doubles the water points for 5 minutes."), Lot("LotPotionEarth", potions.gameObject, TypePurchase.potionEarth, 20, "Doubles the earth points for 5 minutes."),
			Lot("LotPotionArkan", potions.gameObject, TypePurchase.potionArkan, 20, "Doubles the arkan points for 5 minutes."),
		};
		// Only the first potion lot stays in place; the other four wait at posRight, 600 units
		// right, and tCurr marks the one shown.
		foreach (var lot in potions.mastLot.Skip(1)) lot.localPosition = potions.posRight;
		potions.tCurr = potions.mastLot[0];
		Btn("bPotionLeft", tabs.objPanelPotion, potions.Left);
		Btn("bPotionRight", tabs.objPanelPotion, potions.Right);

		var pages = Add<MagazinMoverInap>("InapPages", tabs.objPanelInap);
		pages.curr = (RectTransform)Obj("PageGold", pages.gameObject).transform;
		pages.next = (RectTransform)Obj("PageNoAds", pages.gameObject).transform;
		// The no-ads page waits 700 units to the right of the gold page.
		pages.next.localPosition = new Vector3(700, 0, 0);
		pages.btnArrow = Btn("bInapArrow", tabs.objPanelInap);
		// Store lots cost no coins: price is 0, count is the coins credited once the store reports
		// the purchase, and the last argument is the id looked up on press.
		Lot("LotGoldSmall", pages.curr.gameObject, TypePurchase.purchaseGoldSmall, 0, "100 coins.", 100, "goldSmall");
		Lot("LotGoldMedium", pages.curr.gameObject, TypePurchase.purchaseGoldMedium, 0, "500 coins.", 500, "goldMedium");
		Lot("LotGoldLarge", pages.curr.gameObject, TypePurchase.purchaseGoldLarge, 0, "1000 coins.", 1000, "goldLarge");
		Lot("LotNoAds", pages.next.gameObject, TypePurchase.purchaseAdvertNot, 0, "No more ads.");

		var ads = Add<WanderingPanelAds>("WanderingPanelAds", canvas);
		ads.tPanelNoConnect = Obj("PanelNoConnect", canvas).transform;
		// Both ads panels start shrunk to zero scale.
		ads.tPanelNoConnect.localScale = Vector3.zero;
		Btn("bCloseNoConnect", ads.tPanelNoConnect.gameObject, ads.OnHidePanelNoConnect);
		ads.tPanelBoughtNoAds = Obj("PanelBoughtNoAds", canvas).transform;
		ads.tPanelBoughtNoAds.localScale = Vector3.zero;
		Btn("bBuyNoAds", ads.tPanelBoughtNoAds.gameObject, ads.OnBuyNoADS);
		Btn("bCloseBoughtNoAds", ads.tPanelBoughtNoAds.gameObject, ads.OnHidePanelBoughtNoAds);
		ads.objBtnRestore = Btn("bRestore", canvas, ads.OnRestore, false).gameObject;
	}

	static void Enciclopedia()
	{
		MainCamera("Camera", new Vector3(0, 0, -10));
		var canvas = Obj("Canvas");
		Timer(canvas);
		Sound("shop");
		Btn("bHome", canvas, () => CustomLevelLoader.LoadLevel("Home"));
		var buy = Add<PanelBuyBihaviour>("PanelBuy", canvas);
		// The buy panel starts at zero scale; the coins label is put on the canvas, not in the
		// panel, so it stays visible.
		buy.transform.localScale = Vector3.zero;
		buy.textPrice = Label("TextPrice", buy.gameObject);
		buy.textHider = Label("TextHeader", buy.gameObject);
		buy.textCoins = Label("TextCoins", canvas);
		buy.rawImage = Add<RawImage>("BuyPicture", buy.gameObject);
		Btn("bBuy", buy.gameObject, buy.OnPressBuy);
		Btn("bBack", buy.gameObject, buy.OnPressBack);
		var models = Obj("Models");
		// Sixteen lots: element values 0 to 3 cast to TypeElements, four entries each from Data,
		// named after data.name, e.g. "Lot" plus the name with a picture called the name plus
		// "Picture".
		for (int e = 0; e < 4; e++)
			for (int i = 0; i < 4; i++)
			{
				var data = Data((TypeElements)e, i);
				var element = Add<PanelElementBihaviour>("Lot" + data.name, canvas);
				element.header = data.name;
				element.rawImage = Add<RawImage>(data.name + "Picture", element.gameObject);
				element.rawImage.texture = new Texture2D(1, 1) { name = data.name };
				element.button = element.gameObject.AddComponent<Button>();
				element.objLock = Obj("Lock" + data.name, element.gameObject);
				element.panelBuy = buy;
				// Models go under one Models root outside the canvas; each holds its entry's data
				// and is linked to its lot, which also shares the one buy panel.
				element.monster = Add<MonsterShopData>("Model" + data.name, models);
				element.monster.monsterData = data;
			}
	}
}
