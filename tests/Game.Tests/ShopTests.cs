/*
 * UI tests drive the game through Fresh.Run, which clicks named buttons, advances frames or sends
 * messages, and then read PlayerPrefs, the static coin balance, transforms and texts. Each test
 * starts from reset prefs, through the Shop helper or Fresh.Scene. The coin balance and
 * CharacteristicTimer.instance are static, so each test sets what it needs. Tests that change
 * store state put it back in finally blocks, so later tests see the default store.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The shop, the encyclopedia, potions, the characteristic timer and the ads.</summary>
public class ShopTests
{
	/// <summary>
	/// Resets prefs, gives the player the Dragon, sets its hunger and the coin balance before
	/// starting the player, then opens the shop. The assert guarantees every caller begins inside
	/// the Shop scene.
	/// </summary>
	static void Shop(float hunger = 100, int money = 100)
	{
		Fresh.Prefs();
		Fresh.Buy("Dragon");
		PlayerPrefs.SetFloat("Dragonhungry", hunger);
		ShopBihaviour.money = money;
		Player.Start();
		Fresh.Run("click bShop");
		Assert.Equal("Shop", Engine.SceneName);
	}

	[Fact]
	public void ShopShowsTheCoinsSlidesTabsCarouselPagesAndInfo()
	{
		Shop(money: 42);
		Assert.Equal("42", Fresh.Text("TextMoney"));
		// After 10 frames the potion panel already sits at y -150, but the eat panel stays active
		// until 11 more frames pass. The switch is checked both mid-slide and after it.
		Fresh.Run("click bTabEat", "frames 21");
		Assert.True(Player.Find("PanelEat").activeSelf);
		Fresh.Run("click bTabPotion", "frames 10");
		Assert.Equal(new Vector3(0, -150, 0), Player.Find("PanelPotion").transform.localPosition);
		Fresh.Run("frames 11");
		Assert.False(Fresh.Any("PanelEat").activeSelf);
		Assert.Equal("bTabPotionOn", Fresh.Get<Image>("bTabPotion").sprite.name);
		Assert.Equal("bTabEatOff", Fresh.Get<Image>("bTabEat").sprite.name);

		// One page to the left brings the fire lot to the origin and moves the all-potions lot to
		// x -600.
		Fresh.Run("click bPotionLeft", "frames 20");
		Assert.Equal(Vector3.zero, Player.Find("LotPotionFire").transform.localPosition);
		Assert.Equal(new Vector3(-600, 0, 0), Player.Find("LotPotionAll").transform.localPosition);

		// The arrow stays non-interactable during the 11-frame page slide. It becomes clickable
		// again once PageNoAds reaches the origin.
		Fresh.Run("click bTabInap", "frames 21", "click bInapArrow");
		Assert.False(Fresh.Get<Button>("bInapArrow").interactable);
		Fresh.Run("frames 11");
		Assert.Equal(Vector3.zero, Player.Find("PageNoAds").transform.localPosition);
		Assert.True(Fresh.Get<Button>("bInapArrow").interactable);

		Fresh.Run("click bInfoLotNoAds");
		Assert.Equal("No more ads.", Fresh.Text("TextInfo"));
		Fresh.Run("click bCloseInfo");
		Assert.False(Fresh.Any("PanelInfoWindow").activeSelf);
	}

	[Fact]
	public void FoodFeedsTheChosenPetOnlyWhenHungryAndPaid()
	{
		// Starting at hunger 50 with 15 coins, one lot adds 20 hunger and costs 10, leaving 70 and
		// 5. The second click changes nothing because 5 coins are too few. At full hunger the
		// click spends nothing.
		Shop(hunger: 50, money: 15);
		Fresh.Run("click bLotEat");
		Assert.Equal(70, PlayerPrefs.GetFloat("Dragonhungry"));
		Assert.Equal("5", Fresh.Text("TextMoney"));
		Assert.Contains(Engine.Objects, o => o.GetComponent<AudioSource>()?.clip?.name == "eat");
		Fresh.Run("click bLotEat");
		Assert.Equal(70, PlayerPrefs.GetFloat("Dragonhungry"));

		Shop(hunger: 100);
		Fresh.Run("click bLotEat");
		Assert.Equal(100, ShopBihaviour.money);
	}

	[Fact]
	public void PotionsDoubleTheirElementsScoreUntilTheyRunOut()
	{
		Shop();
		// The combined lot costs 50 of the 100 coins and starts all four potions at once.
		Fresh.Run("click bTabPotion", "frames 21", "click bLotPotionAll");
		Assert.Equal(50, ShopBihaviour.money);
		var timer = CharacteristicTimer.instance;
		Assert.True(timer.IsExistPotionFire() && timer.IsExistPotionWater() && timer.IsExistPotionEarth() && timer.IsExistPotionArkan());

		Fresh.Run("click bHome");
		Assert.Equal("5:00", Fresh.Text("TextPotion"));
		Fresh.Run("frames 60");
		Assert.Equal("4:59", Fresh.Text("TextPotion"));
		Fresh.Run("frames 15000");
		Assert.Equal("", Fresh.Text("TextPotion"));
		Assert.False(CharacteristicTimer.instance.IsExistPotionFire());

		ShopBihaviour.money = 10;
		// With 10 coins the fire potion cannot be bought, so it stays absent.
		Fresh.Run("click bShop", "click bTabPotion", "frames 21", "click bPotionLeft", "frames 20", "click bLotPotionFire");
		Assert.False(CharacteristicTimer.instance.IsExistPotionFire());
	}

	[Fact]
	public void GoldAndNoAdsGoToTheStoreWhichAnswersUnpaid()
	{
		Shop();
		// The store does not pay for the large gold lot here, so the balance stays 100. The no-ads
		// lot leaves banner ads enabled.
		Fresh.Run("click bTabInap", "frames 21", "click bLotGoldLarge");
		Assert.Equal(100, ShopBihaviour.money);
		Assert.Equal("100", Fresh.Text("TextMoney"));
		Fresh.Run("click bInapArrow", "frames 11", "click bLotNoAds");
		Assert.False(AMEvents.Ad.Banner.IsAdDisabled());
		// The host cannot hand the store's item over, so it cannot pay in the store's place.
		Assert.Throws<System.ArgumentException>(() => Fresh.Run("send LotGoldLarge OnBought Shop"));
		Assert.Equal(100, ShopBihaviour.money);
	}

	[Fact]
	public void EncyclopediaSellsMonstersThatThePetScreenThenShows()
	{
		Fresh.Scene();
		ShopBihaviour.money = 120;
		Fresh.Run("click bEnciclopedia");
		// Until a lot is chosen the buy button is hidden, so the click reports that it cannot be
		// seen.
		Assert.Equal("bBuy cannot be seen\n", Fresh.Run("click bBuy"));
		Fresh.Run("click LotUnicorn", "frames 11");
		// Picking Unicorn opens the buy panel after 11 frames with price 50. Buying it takes the
		// balance from 120 to 70, sets Unicornbuy to 1 and shrinks the panel to zero.
		Assert.Equal(new Vector3(1.01f, 1.01f, 1), Player.Find("bBuy").transform.lossyScale);
		Assert.Equal("50", Fresh.Text("TextPrice"));
		Assert.Equal("Unicorn", Fresh.Text("TextHeader"));
		Assert.Equal("Unicorn", Fresh.Get<RawImage>("BuyPicture").texture.name);
		Fresh.Run("click bBuy", "frames 11");
		Assert.Equal(70, ShopBihaviour.money);
		Assert.Equal(1, PlayerPrefs.GetInt("Unicornbuy"));
		Assert.False(Fresh.Any("LockUnicorn").activeSelf);
		Assert.Equal(Vector3.zero, Player.Find("PanelBuy").transform.localScale);

		// Grindioloy costs more than the 70 coins left, so the coin text turns red and no money is
		// taken.
		Fresh.Run("click LotGrindioloy", "frames 11", "click bBuy", "frames 1");
		Assert.Equal(Color.red, Fresh.Get<Text>("TextCoins").color);
		Assert.Equal(70, ShopBihaviour.money);
		Fresh.Run("click bBack", "frames 11");
		Assert.Equal(Vector3.zero, Player.Find("PanelBuy").transform.localScale);

		Fresh.Run("click bHome");
		Assert.True(Fresh.Get<Button>("bArkan").interactable);
		Assert.Equal("Unicorn", MobCharacteristics.currMob.name);
	}

	[Fact]
	public void CharacteristicTimerLowersTheCurrentPetAndReloadsEveryMonster()
	{
		Fresh.Scene();
		PlayerPrefs.SetFloat("Dragonmood", 0.5f);
		var dragon = Fresh.Get<MobCharacteristics>("Dragon").monsterData;
		// Nothing changes for 2999 frames. Frame 3000 lowers the current pet's hunger from 100 to
		// 99 in prefs and in its loaded data, and drops its mood from 0.5 to 0, while Sea's hunger
		// stays at 100.
		Fresh.Run("frames 2999");
		Assert.Equal(100, dragon.hungryPercent);
		Fresh.Run("frames 1");
		Assert.Equal(99, PlayerPrefs.GetFloat("Dragonhungry"));
		Assert.Equal(0, PlayerPrefs.GetFloat("Dragonmood"));
		Assert.Equal(99, dragon.hungryPercent);
		Assert.Equal(100, PlayerPrefs.GetFloat("Seahungry"));
	}

	[Fact]
	public void CharacteristicTimerCountsPlayAcrossScenesAndKeepsTheChosenElement()
	{
		Fresh.Scene();
		// 2500 frames at home plus 510 in the shop make 3010, past the 3000-frame tick, so the
		// count carries across scenes. With water chosen, Sea is the pet that drops to 99.
		Fresh.Run("click bWater", "frames 2500", "click bShop", "frames 510");
		Assert.Equal(99, PlayerPrefs.GetFloat("Seahungry"));
		// A value of 100 shows as 1:40 one frame later, so the potion value is read as seconds for
		// the kept water element.
		PlayerPrefs.SetFloat("potionWater", 100);
		Fresh.Run("frames 1");
		Assert.Equal("1:40", Fresh.Text("TextPotion"));
	}

	[Fact]
	public void NoAdsWithoutTheStoreShowsNoConnectAndClosingItShowsAPausingInterstitial()
	{
		Shop();
		// With the store not inited, the no-ads lot opens the no-connect panel instead. The
		// finally block restores the flag even if an assert fails.
		DDDStoreManager.Instance.inited = false;
		try
		{
			Fresh.Run("click bTabInap", "frames 21", "click bInapArrow", "frames 11", "click bLotNoAds");
			Assert.Equal(new Vector3(1.03f, 1.03f, 1), Player.Find("PanelNoConnect").transform.localScale);
			// During starts at -1, so a missing impression fails the check. The handler records a
			// time scale of 0 while the ad shows, and it is back at 1 afterwards.
			float during = -1;
			System.Action watch = () => during = Time.timeScale;
			AMEvents.Ad.Interstitial.Impression += watch;
			Fresh.Run("click bCloseNoConnect");
			AMEvents.Ad.Interstitial.Impression -= watch;
			Assert.Equal(0, during);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(Vector3.zero, Player.Find("PanelNoConnect").transform.localScale);
		}
		finally { DDDStoreManager.Instance.inited = true; }

		// bRestore appears only after the first non-consumable is marked bought and the shop is
		// reopened.
		Assert.False(Fresh.Any("bRestore").activeSelf);
		DDDStoreManager.Instance.nonconsumables[0].bought = true;
		try
		{
			Fresh.Run("click bHome", "click bShop");
			Assert.True(Fresh.Any("bRestore").activeSelf);
		}
		finally { DDDStoreManager.Instance.nonconsumables[0].bought = false; }
	}
}
