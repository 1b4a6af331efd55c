/*
 * Stops the particle system and its children effectDuration seconds after each enable, and
 * disables any CFX3_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent (typeof (ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	float d;
	
	void OnEnable()
	{
		d = effectDuration;
	}
	
	void Update()
	{
		// Once d reaches zero this branch is skipped, so the stop runs only once per enable.
		if (d > 0)
		{
			d -= Time.deltaTime;
			if (d <= 0)
			{
				GetComponent<ParticleSystem>().Stop(true);
				CFX3_Demo_Translate t = gameObject.GetComponent<CFX3_Demo_Translate>();
				if (t != null)
				{
					t.enabled = false;
				}
			}
			
		}
	}
}
