/*
 * On enable, if ads are initialized and not removed, shows banner slot 0 when isBanner is set,
 * else hides the banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class Banner : MonoBehaviour {
	public bool isBanner;
	void OnEnable(){
        if (PluginsInitialization.isPluginInitialized && PluginsInitialization.isRemoveAds == false)
            {
				if (isBanner) {
                    ConsoliAds.Instance.ShowBanner(0);

				} else {
                    ConsoliAds.Instance.HideBanner();
				}
            }
		}


}
