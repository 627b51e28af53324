/*
 * When enabled, loads the rewarded ad for the configured index and listens for completions until
 * disabled. showRewardedVideo clears the shared isRewarded flag after requesting the video, and
 * GiveReward sets it again when a video completes.
 */
using UnityEngine;

public class RewardedVideo : MonoBehaviour
{
    public int index;
    void OnEnable()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(index);
        }

        ConsoliAds.onRewardedVideoAdCompletedEvent += GiveReward;
    }

    public void showRewardedVideo()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.ShowRewardedVideo(index);
            PluginsInitialization.isRewarded =false;
        }
    }

    public void GiveReward()
    {
        if (!PluginsInitialization.isRewarded)
        {
            PluginsInitialization.isRewarded = true; // isRewarded is false, which was initialized at video play button
        }
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= GiveReward;

    }
}
