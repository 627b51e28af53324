/*
 * Subscribes from Awake to a static initialization-success event and sets a static flag when it
 * fires.
 */
using UnityEngine;

public class PluginsInitialization : MonoBehaviour
{

    public static bool isPluginInitialized = false;
    public static bool isRemoveAds;
    public static bool isRewarded;
    public static bool isConsent;

    private void Awake()
    {
        RegisterEvents();
    }

    private void RegisterEvents()
    {
        ConsoliAds.onConsoliAdsInitializationSuccess += onConsoliAdsInitialization;
    }

    private void OnDestroy()
    {
        // The event is static, so without this it would keep calling a destroyed component.
        ConsoliAds.onConsoliAdsInitializationSuccess -= onConsoliAdsInitialization;
    }

    private void onConsoliAdsInitialization()
    {
        isPluginInitialized = true;
        Debug.Log("Plugins Initialized Successfully.....!!!");
    }
}
