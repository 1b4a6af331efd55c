using UnityEngine;
using System.Collections;

/// <summary>
/// Destroy shuriken system (with all its children) when it's dead.
/// </summary>

[RequireComponent (typeof (ParticleSystem))]

public class CFX_AutoDestructShuriken : MonoBehaviour {

	public bool OnlyDeactivate;

	void OnEnable() {
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive ()
	{
		while(true) {
			// Checked every half second. IsAlive(true) includes child systems, so removal waits
			// until all have finished.
			yield return new WaitForSeconds(0.5f);
			if(!GetComponent<ParticleSystem>().IsAlive(true))
			{
				if (OnlyDeactivate)
				{		
					gameObject.SetActive(false);
				}
				else GameObject.Destroy(gameObject);
				break;
			}
		}
	}
}
