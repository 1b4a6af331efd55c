using UnityEngine;

/// <summary>
/// The bullets left, one icon each.
/// </summary>
public class BulletStockCrash : MonoBehaviour {
	public GameObject[] icons;
	int count;

	public void SetBullets(int n) {
		count = Mathf.Min(n, icons.Length);
		for (int i = 0; i < icons.Length; i++) {
			icons[i].SetActive(i < count);
		}
	}

	/// <summary>
	/// Takes one bullet; false when none is left.
	/// </summary>
	public bool RobBullet() {
		if (count == 0) {
			return false;
		}
		count--;
		icons[count].SetActive(false);
		return true;
	}
}
