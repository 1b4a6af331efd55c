using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Training: the buttons start the current monster's attacks and every hit on the dummy raises the
/// monster's training percent.
/// </summary>
public class TrainController : MonoBehaviour {
	public IAttack iAttack;
	public MenBihaviour men;
	public PanelCharacteristicBihaviour panelCharacteristics;
	public Button bPhysicAttack;
	public Button bMagicAttack;

	bool isAttack;
	float slowDamage;

	void Awake() {
		men.onDamage = OnDamage;
		men.onSlowDamage = OnSlowDamage;
		bPhysicAttack.onClick.AddListener(OnPressPhysicAttack);
		bMagicAttack.onClick.AddListener(OnPressMagicAttack);
	}

	/// <summary>
	/// Ignored while an attack runs; its end callback frees the buttons.
	/// </summary>
	public void OnPressPhysicAttack() {
		if (isAttack) {
			return;
		}
		isAttack = true;
		iAttack.PhysicAttack(() => { isAttack = false; });
	}

	public void OnPressMagicAttack() {
		if (isAttack) {
			return;
		}
		isAttack = true;
		iAttack.MagicAttack(() => { isAttack = false; });
	}

	void OnDamage() {
		AddTrain();
	}

	void OnSlowDamage(int count, float step) {
		StartCoroutine(SlowDamageCorutine(count, step));
	}

	/// <summary>
	/// Adds step on each of the next count frames and one training percent for every 0.01 gathered.
	/// </summary>
	IEnumerator SlowDamageCorutine(int count, float step) {
		for (int i = 0; i < count; i++) {
			slowDamage += step;
			while (slowDamage >= 0.01f - 1e-6f) {
				slowDamage -= 0.01f;
				AddTrain();
			}
			yield return null;
		}
	}

	void AddTrain() {
		MobCharacteristics.currMob.AddTrain(1);
		panelCharacteristics.SetCharacteristics(MobCharacteristics.currMob);
	}
}
