/*
 * Moves this object to one of two marker positions depending on whether banner ads are disabled,
 * and repeats the choice when Glob.instanse fires onBannerDisable.
 */
using UnityEngine;

public class WindMillGunMoverByBanerDisable : MonoBehaviour 
{
	public Transform tPosGunBannerEnable;
	public Transform tPosGunBannerDisable;

	// Use this for initialization
	void Start () 
	{
		// Plain assignment replaces any earlier handler, so only the last instance to start is
		// notified.
		Glob.instanse.onBannerDisable = OnChoicePosition;

		OnChoicePosition();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnChoicePosition()
	{
		if (AMEvents.Ad.Banner.IsAdDisabled())
		{
			transform.position = tPosGunBannerDisable.position;
		}
		else
		{
			transform.position = tPosGunBannerEnable.position;
		}
	}
}
