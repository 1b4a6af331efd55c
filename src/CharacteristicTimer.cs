using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One in every scene. While playing, every correctionTime seconds the current monster gets a
/// little hungrier and sadder; it also runs down the potions, whose time left is kept in
/// PlayerPrefs.
/// </summary>
public class CharacteristicTimer : MonoBehaviour {
	public static CharacteristicTimer instance;
	public static event System.Action onCorrection;

	public float correctionTime = 60;
	public int correctionStep = 1;
	public float potionTime = 300;
	public Text textPotion;

	// Kept across scene loads: the period counts play in every scene, and the chosen element stays.
	static float timeCorrection;
	static TypeElements element;

	static readonly string[] potionKeys = { "potionFire", "potionWater", "potionEarth", "potionArkan" };

	void Awake() {
		instance = this;
	}

	void Update() {
		timeCorrection += Time.deltaTime;
		if (timeCorrection >= correctionTime) {
			timeCorrection = 0;
			Correction();
		}

		foreach (var key in potionKeys) {
			float left = PlayerPrefs.GetFloat(key);
			if (left > 0) {
				PlayerPrefs.SetFloat(key, Mathf.Max(0, left - Time.deltaTime));
			}
		}
		ShowPotionTime();
	}

	/// <summary>
	/// Hunger and mood fall by a step, not under 0, are saved and every monster reloads its data.
	/// </summary>
	void Correction() {
		var mob = MobCharacteristics.currMob;
		if (mob == null) {
			return;
		}
		mob.LoadHungryMood();
		mob.hungryPercent = Mathf.Max(0, mob.hungryPercent - correctionStep);
		mob.moodPercent = Mathf.Max(0, mob.moodPercent - correctionStep);
		mob.Save();
		if (onCorrection != null) {
			onCorrection();
		}
	}

	/// <summary>
	/// potionAll starts all four.
	/// </summary>
	public void AddPotion(TypePurchase type) {
		switch (type) {
			case TypePurchase.potionFire: PlayerPrefs.SetFloat("potionFire", potionTime); break;
			case TypePurchase.potionWater: PlayerPrefs.SetFloat("potionWater", potionTime); break;
			case TypePurchase.potionEarth: PlayerPrefs.SetFloat("potionEarth", potionTime); break;
			case TypePurchase.potionArkan: PlayerPrefs.SetFloat("potionArkan", potionTime); break;
			case TypePurchase.potionAll:
				foreach (var key in potionKeys) {
					PlayerPrefs.SetFloat(key, potionTime);
				}
				break;
		}
		ShowPotionTime();
	}

	public bool IsExistPotionFire() {
		return PlayerPrefs.GetFloat("potionFire") > 0;
	}

	public bool IsExistPotionWater() {
		return PlayerPrefs.GetFloat("potionWater") > 0;
	}

	public bool IsExistPotionEarth() {
		return PlayerPrefs.GetFloat("potionEarth") > 0;
	}

	public bool IsExistPotionArkan() {
		return PlayerPrefs.GetFloat("potionArkan") > 0;
	}

	/// <summary>
	/// Picks the element whose potion time the label shows.
	/// </summary>
	public void SetElement(TypeElements type) {
		element = type;
		ShowPotionTime();
	}

	void ShowPotionTime() {
		if (textPotion == null) {
			return;
		}
		int left = Mathf.CeilToInt(PlayerPrefs.GetFloat(potionKeys[(int)element]));
		textPotion.text = left > 0 ? (left / 60) + ":" + (left % 60).ToString("00") : string.Empty;
	}
}
