/*
 * Each time the object is enabled, shows the interstitial for the configured index unless ads are
 * removed or not initialized. TestingAd does the same on demand with debug logs.
 */
using UnityEngine;

public class ShowAds : MonoBehaviour
{
    public int index;
    void OnEnable()
    {
        if (PluginsInitialization.isPluginInitialized && PluginsInitialization.isRemoveAds == false)
            {
                ConsoliAds.Instance.ShowInterstitial(index);
            }
        }

    public void TestingAd()
    {
        Debug.Log("222222222222222222222222222222222222222222222222222");
        if (PluginsInitialization.isPluginInitialized && PluginsInitialization.isRemoveAds == false)
        {
            Debug.Log("11111111111111111111111111111111");
            ConsoliAds.Instance.ShowInterstitial(index);
        }
    }
}
