/*
 * Each frame, sets the target widget's aspect mode to BasedOnHeight when the screen is wider than
 * tall, else Free, writing only on change.
 */
using UnityEngine;

public class SmartBasedOn : MonoBehaviour
{
	public UIWidget targetWidget;

	void Start()
	{
		SetBasedOn();
	}

	void Update()
	{
		SetBasedOn ();
	}

	private void SetBasedOn()
	{
		if (targetWidget)
		{
			// A square screen (width equal to height) is not wider than tall, so it gets Free.
			UIWidget.AspectRatioSource aspectSource = (Screen.width > Screen.height) ? UIWidget.AspectRatioSource.BasedOnHeight : UIWidget.AspectRatioSource.Free;

			if (targetWidget.keepAspectRatio != aspectSource)
			{
				targetWidget.keepAspectRatio = aspectSource;
			}
		}
	}
}
