/*
 * Shows or hides the banner widget and moves the bottom anchors of the menu and optional user
 * widget. When shown they rise by the banner's height; when hidden they return to zero.
 * SetBanner() reads the choice from AMConfigsParser build params.
 */
using UnityEngine;

/// <summary>
/// Setups UIWidget anchors based on AMConfigsParser.AMBuildParamsInside.hasBanner
/// </summary>
public class BannerSetup : MonoBehaviour 
{

    public UIWidget menuWidget;
    public UIWidget bannerWidget;
    public UIWidget userWidget;

    public UIRoot uiRoot;

    void Awake()
    {
        
        menuWidget.gameObject.SetActive(true);
    }

    void ShowBanner()
    {
        // The height is 16% of the smaller of manualHeight and manualHeight scaled by screen
        // aspect. With manualHeight 720 on 1280x720 this is min(720, 1280) * 0.16, which truncates
        // to 115.
        int h = (int)(Mathf.Min(uiRoot.manualHeight, uiRoot.manualHeight * Screen.width / Screen.height) * 0.16f);

        bannerWidget.gameObject.SetActive(true);

        menuWidget.bottomAnchor.absolute = h;
        // userWidget may be unassigned, so it is adjusted only when present.
        if (userWidget)
        {
            userWidget.bottomAnchor.absolute = h;
        }
        bannerWidget.topAnchor.absolute = h;
    }

    void HideBanner()
    {
        menuWidget.bottomAnchor.absolute = 0;
        if(userWidget)
        {
            userWidget.bottomAnchor.absolute = 0;
        }  
        bannerWidget.topAnchor.absolute = 0;

        bannerWidget.gameObject.SetActive(false);
	}

    public void SetBanner()
    {
        SetBanner(AMConfigsParser.AMBuildParamsInside.hasBanner);
	}

    public void SetBanner(bool value)
    {
		if (value)
		{
			ShowBanner();
		}
		else
		{
			HideBanner();
		}
	}
}
