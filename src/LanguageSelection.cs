using UnityEngine;

/// <summary>
/// Very simple script that implements the language selection on a popup list.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;


	void Awake()
	{
		mList = GetComponent<UIPopupList>();
		Refresh();
	}

    void Start()
    {
        // Subscribed in Start so the Refresh in Awake sets the value before any change handler
        // exists.
        EventDelegate.Add(mList.onChange, delegate {
            Localization.language = UIPopupList.current.value;
        });
    }


	/// <summary>
	/// Refresh the labels on the popup list.
	/// </summary>

	public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			// Clearing first keeps repeated refreshes from duplicating languages.
			mList.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			mList.value = Localization.language;
		}
	}
}
