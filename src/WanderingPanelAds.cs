/*
 * Drives a lost-connection panel, a bought-no-ads panel and a restore button through global
 * callbacks on Glob.instanse. Awake wires those callbacks, so Glob.instanse must exist before this
 * component wakes. Start then publishes the static instance and queries the store for the noAds
 * item. Panels are shown by scaling them to 1.03 and hidden by scaling to zero, not by
 * deactivating them.
 */
using UnityEngine;

public class WanderingPanelAds : MonoBehaviour 
{
	public static WanderingPanelAds instance;

	static bool isExist;
	bool isRestore;

	public Transform tPanelNoConnect;
	public Transform tPanelBoughtNoAds;

	public GameObject objBtnRestore;

	Vector3 vFull;

	void Awake()
	{
		print("Wandering Glob.instanse.onCross = Glob.instanse.BuyNoADS;");
		Glob.instanse.onNoConnect = ShowNoConnect;
		Glob.instanse.onCross = Glob.instanse.BuyNoADS;
		// Pausing works through Time.timeScale, so time-scaled motion stops while unscaled time
		// keeps running.
		Glob.instanse.onPause = () => Time.timeScale = 0;
		Glob.instanse.onUnPause = () => Time.timeScale = 1;
		Glob.instanse.Plus();
	}

	// Use this for initialization
	void Start () 
	{
		instance = this;

		isExist = true;
		ShowRestoreButton();

		vFull = new Vector3(1.01f, 1.01f, 1f); 
	}

	[ContextMenu("ShowNoConnnect")]
	public void ShowNoConnect()
	{
		tPanelNoConnect.localScale = new Vector3(1.03f, 1.03f, 1f);
	}

	void HideNoConnect()
	{
		print("Wandering HideNoConnect  AMEvents.Ad.Interstitial.ShowMandatoryInterstitial();");
		tPanelNoConnect.localScale = Vector3.zero;

		AMEvents.Ad.Interstitial.ShowMandatoryInterstitial();
	}

	void ShowPanelBoughtNoAds()
	{
		tPanelBoughtNoAds.localScale = new Vector3(1.03f, 1.03f, 1f);
	}

	void HidePanelBoughtNoAds() 
	{		
		tPanelBoughtNoAds.localScale = Vector3.zero;
	}

	public void OnHidePanelBoughtNoAds()
	{
		HidePanelBoughtNoAds();
	}

	public void OnHidePanelNoConnect()
	{
		HideNoConnect();
	}

	public void OnRestore()  //восстановить
	{
		DDDStoreManager.Instance.Restore();

		if (DDDStoreManager.Instance.FindItemByID("noAds").bought)
		{
			isRestore = true;
		}
	}

	void ShowRestoreButton()
	{
		if (isRestore)
		{
			return;
		}

		DDDStoreManager.Instance.Restore();
		
		if (DDDStoreManager.Instance.FindItemByID("noAds").bought)
		{
			// The button is only ever activated here, never deactivated, so its starting state
			// comes from the scene.
			objBtnRestore.SetActive(true);
		}
	}

	public void OnBuyNoADS()	//купил
	{
		Glob.instanse.BuyNoADS();
		HidePanelBoughtNoAds();
	}

	[ContextMenu("OnCross")]
	void CallNoConnect()
	{
		Glob.instanse.onNoConnect();
	}
}
