/*
 * A lazily created singleton that links ad events and the no-ads purchase to the game's callbacks.
 * Plus subscribes to the ad events once, guarded by writen. After that, cross clicks raise onCross
 * or onNoConnect depending on network state, and interstitial impressions and finishes raise
 * onPause and onUnPause. BuyNoADS starts the purchase through DDDStoreManager when the store is
 * initialised, and OnDone then disables the banner and raises onBannerDisable. Only
 * onBannerDisable is null-checked, so the other Action fields must be assigned before their events
 * fire.
 */
using AMEvents;
using DDD;
using UnityEngine;
using AMUtils;
using System;

public class Glob
{
    public System.Action onCross;
    public System.Action onPause;
    public System.Action onUnPause;
    public System.Action onNoConnect;
    public System.Action onBannerDisable;
    static Glob _inst;

    public static Glob instanse
    {
        get
        {
            if (_inst == null)
                _inst = new Glob();
            return _inst;
        }
        // The setter ignores assignments, so the instance is never replaced.
        set { }
    }

    public bool writen = false;

    public void OnCross()
    {
        if (IsConnect())
        {
            Debug.Log("Glob onCross();");
            onCross();
        }
        else
        {
           Debug.Log("Glob onNoConnect();");
            onNoConnect();
        }
    }

    public void Plus()
    {
        if (!writen)
        {
            AMEvents.Ad.EnableCross(false);
            AMEvents.Ad.CrossClicked += OnCross;
            AMEvents.Ad.Interstitial.Impression += Pause;
            AMEvents.Ad.Interstitial.VideoImpression += Pause;

            AMEvents.Ad.Interstitial.VideoFinished += UnPause;
            AMEvents.Ad.Interstitial.Finished += UnPause;

            // Set after subscribing, so repeated calls add no duplicate handlers.
            writen = true;
        }
    }
  
    public void BuyNoADS()
    {
    
        Debug.Log("ByNoAds1  "+ DDDStoreManager.Instance.inited);
        if (DDDStoreManager.Instance.inited)
        {
           
            Debug.Log("ByNoAds2");
            // Nothing happens when the store's first nonconsumable is already bought, or when no
            // item has the id noAds.
            if (!DDDStoreManager.Instance.nonconsumables[0].bought)
            {
                Debug.Log("ByNoAds3");
                var noads = DDDStoreManager.Instance.FindItemByID("noAds");
                if (noads != null)
                {
                    DDDStoreManager.Instance.BuyItem(noads, OnDone, OnFail);
                    Debug.Log("ByNoAds4");
                }
            }
        }
        else
        {
            Debug.Log("ByNoAds5");
            Debug.Log("Glob BuyNoAds onNoConnect()");
            onNoConnect();
        }
    }

    void OnFail(DDDItemBase item)
    {
        Debug.Log("Glob OnFail");
    }
    void OnDone(DDDItemBase item)
    {
        Debug.Log("OnDone1");
        if (item.id == "noAds")
        {
            Debug.Log("OnDone2");
            DDDItemNonconsumable my = item as DDDItemNonconsumable;
            if (my != null)
            {
                Debug.Log("OnDone3");
                // Acts only if the store's first nonconsumable reports bought once the purchase
                // completes.
                if (DDDStoreManager.Instance.nonconsumables[0].bought)
                {
                    Debug.Log("OnDone4");
                    Ad.Banner.DisableAd();
                    if (onBannerDisable != null)
                        onBannerDisable();

                }
            }
        }

    }




    public void Pause()
    {
        onPause();
    }

    public void UnPause()
    {
        onUnPause();
    }
    public static bool IsConnect()
    {

        return AMNetwork.IsConnected();
    }

}
