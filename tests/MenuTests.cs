/*
 * Checks the menu, loading and level selection scenes, the consent prompt, purchases and ad
 * placements. Results are read from the ad list, the saved prefs and the asked scene, URL or quit.
 * Ads wait for consent and are not shown once RemoveAds is owned.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void Consent_is_asked_once_then_starts_the_ads_at_once()
	{
		Host.Frames(1);
		Assert.True(Find<UserConsent>().gameObject.activeSelf);
		Assert.False(PluginsInitialization.isPluginInitialized);
		Find<UserConsent>().PrivacyPolicy();
		Assert.Equal(Find<UserConsent>().policy, Application.urlOpened);

		// Ok saves the consent, initializes the plugins and removes the prompt.
		Find<UserConsent>().Ok();
		Assert.Equal(1, PlayerPrefs.GetInt("UserConsent"));
		Assert.True(PluginsInitialization.isConsent && PluginsInitialization.isPluginInitialized);
		Assert.Null(Find<UserConsent>());

		// Reloading the menu with consent saved skips the prompt but initializes again, which
		// gives two initialize True entries.
		PluginsInitialization.isPluginInitialized = false;
		Host.Load(0);
		Assert.Null(Find<UserConsent>());
		Assert.True(PluginsInitialization.isPluginInitialized);
		Assert.Equal(2, Ads.Count(a => a == "initialize True"));
	}

	[Fact]
	public void Main_menu_buttons()
	{
		AdsOn();
		Host.Load(0);
		Host.Frames(1);
		Assert.Contains("ShowInterstitial 0", Ads);
		Assert.True(ConsoliAds.Instance.isBannerShown);
		MainMenu menu = Find<MainMenu>();
		menu.Buttons("MoreApss");
		Assert.Equal(ConsoliAds.Instance.moreFunURL, Application.urlOpened);
		menu.Buttons("Feedback");
		Assert.Equal(ConsoliAds.Instance.rateUsURL, Application.urlOpened);

		// Exit asks interstitial 1 and swaps the menu for the exit prompt. No swaps back, and Yes
		// asks to quit.
		menu.Buttons("Exit");
		Host.Frames(1);
		Assert.Contains("ShowInterstitial 1", Ads);
		Assert.True(menu.game_exit.activeSelf && !menu.menu.activeSelf);
		menu.Buttons("No");
		Host.Frames(1);
		Assert.True(!menu.game_exit.activeSelf && menu.menu.activeSelf);
		menu.Buttons("Yes");
		Assert.True(Application.quitAsked);

		PlayerPrefs.SetInt("RemoveAds", 1);
		Host.Frames(1);
		Assert.False(menu.btn_remove_ads.activeSelf);
		menu.Buttons("Play");
		Assert.Equal(1, Application.levelAsked);
	}

	[Fact]
	public void Loading_screen_asks_for_GamePlay_once_after_120_frames()
	{
		// The loading scene waits 120 frames and asks GamePlay on the next one. Later frames ask
		// nothing more.
		Host.Load(2);
		Host.Frames(120);
		Assert.Null(Application.levelAsked);
		Host.Frames(1);
		Assert.Equal("GamePlay", Application.levelAsked);
		Application.levelAsked = null;
		for (int i = 0; i < 10; i++) Engine.Frame(Host.FrameLength);
		Assert.Null(Application.levelAsked);
	}

	[Fact]
	public void Level_selection_loads_only_an_unlocked_level()
	{
		AdsOn();
		// With Levels at 2, the first three sprite_arry entries are off and the rest on. The scene
		// asks interstitial 2 and then hides the banner.
		PlayerPrefs.SetInt("Levels", 2);
		Host.Load(1);
		Host.Frames(1);
		LevelSelection selection = Find<LevelSelection>();
		Assert.Equal(new[] { false, false, false, true, true }, selection.sprite_arry.Take(5).Select(l => l.activeSelf));
		Assert.Equal(new[] { "ShowInterstitial 2", "HideBanner" }, Ads.Skip(Ads.Count - 2));

		// Locked level 3 asks nothing; level 2 loads scene 2 and sets current_level.
		selection.LevelButtons(3);
		selection.SelectButton();
		Assert.Null(Application.levelAsked);
		selection.LevelButtons(2);
		selection.SelectButton();
		Assert.Equal(2, Application.levelAsked);
		Assert.Equal(2, LevelSelection.current_level);
		selection.BackButton();
		Assert.Equal(0, Application.levelAsked);
	}

	[Fact]
	public void Purchases_are_asked_of_the_store_and_unlock_only_on_its_success()
	{
		Host.Frames(1);
		// Both buttons only ask the store, and nothing is unlocked until it reports success.
		Find<UHIAPSimplifier>().GetComponent<Button>().onClick.Invoke();
		Find<RestoreSimplifier>().GetComponent<Button>().onClick.Invoke();
		Host.Frames(1);
		Assert.Equal(new[] { "Purchase RemoveAds", "Restore" }, ConsoliAds.Instance.m_purchaseHandler.asked);
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
		Assert.Equal(3, Object.FindObjectsOfType<UHIAPSimplifier>().Length);

		IAPHandler store = Find<IAPHandler>();
		// An unknown product unlocks nothing. UnlockVehicles also sets Vehicle4 but leaves the ads
		// on.
		store.Success(new Sdkbox.Product { name = "Coins" });
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds") + PlayerPrefs.GetInt("UnlockVehicles"));
		store.Success(new Sdkbox.Product { name = "UnlockVehicles" });
		Assert.True(PlayerPrefs.GetInt("UnlockVehicles") == 1 && PlayerPrefs.GetInt("Vehicle4") == 1 && PlayerPrefs.GetInt("RemoveAds") == 0);
		Host.Frames(1);
		Assert.Equal(new[] { "RemoveAds", "UnlockAll" }, Object.FindObjectsOfType<UHIAPSimplifier>().Select(b => b.name));
		store.Success(new Sdkbox.Product { name = "UnlockAll" });
		Assert.True(PlayerPrefs.GetInt("RemoveAds") == 1 && PluginsInitialization.isRemoveAds && !ConsoliAds.Instance.isBannerShown);
		Host.Frames(1);
		Assert.Empty(Object.FindObjectsOfType<UHIAPSimplifier>());
	}

	/// <summary>
	/// Adds T to an inactive object and runs the setter before activating it, so fields such as an
	/// ad index are set when the component is first enabled.
	/// </summary>
	static T Placed<T>(System.Action<T> inspector) where T : Component
	{
		GameObject g = new GameObject(typeof(T).Name);
		g.SetActive(false);
		inspector(g.AddComponent<T>());
		g.SetActive(true);
		return g.GetComponent<T>();
	}

	[Fact]
	public void Ad_placements_ask_on_enable_and_reward_on_completion()
	{
		// Before consent, enabling ShowAds asks nothing. After consent, enabling asks once and
		// TestingAd asks again.
		Placed<ShowAds>(a => a.index = 4);
		Assert.DoesNotContain("ShowInterstitial 4", Ads);
		AdsOn();
		ShowAds interstitial = Placed<ShowAds>(a => a.index = 4);
		interstitial.TestingAd();
		Assert.Equal(2, Ads.Count(a => a == "ShowInterstitial 4"));
		Placed<Banner>(b => b.isBanner = false);
		Assert.Equal("HideBanner", Ads.Last());

		// Enabling a RewardedVideo loads its placement, and the reward flag is set a frame after
		// the video shows.
		RewardedVideo rewarded = Placed<RewardedVideo>(r => r.index = 2);
		Assert.Contains("LoadRewarded 2", Ads);
		rewarded.showRewardedVideo();
		Assert.False(PluginsInitialization.isRewarded);
		Host.Frames(1);
		Assert.True(PluginsInitialization.isRewarded);
	}

	[Fact]
	public void No_ads_are_asked_for_once_RemoveAds_is_owned()
	{
		AdsOn();
		PlayerPrefs.SetInt("RemoveAds", 1);
		Host.Frames(1);
		int shown = Ads.Count(a => a.StartsWith("Show"));
		Host.Load(0);
		Host.Frames(1);
		Host.Load(1);
		Host.Frames(1);
		Play(0);
		Assert.Equal(shown, Ads.Count(a => a.StartsWith("Show")));
		Assert.True(PluginsInitialization.isRemoveAds);
	}
}
