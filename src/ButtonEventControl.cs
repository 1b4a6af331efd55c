/*
 * Scales the object to pressedScale on press and back to the scale it had in Awake on release.
 */
using UnityEngine;

public class ButtonEventControl : MonoBehaviour
{
	public Vector3 pressedScale;
	private Vector3 startScale;

	void Awake()
	{
		startScale = transform.localScale;
	}

	public void OnPress()
	{
		transform.localScale = pressedScale;
	}

	public void OnRelease()
	{
		transform.localScale = startScale;
	}
}
