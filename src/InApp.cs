/*
 * Holds two store button helpers. One asks the ad SDK's purchase handler to restore purchases on
 * click, and the other buys the product named by inAppItemName. The buy button also polls
 * PlayerPrefs every frame and deactivates itself, matched by its GameObject name, once the
 * matching purchase is recorded.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent (typeof (Button))]
public class RestoreSimplifier : MonoBehaviour
{
	static UnityEngine.Events.UnityAction dw;
	void Start () 
	{
		GetComponent<Button> ().onClick.AddListener (() => {
			Debug.Log(" UHD Trying to restore ");
           ConsoliAds.Instance.m_purchaseHandler.Restore();
		});
	}
}

[AddComponentMenu("UHMobileNative/InApp/InApp Simplifier")]
[RequireComponent (typeof (Button))]
public class UHIAPSimplifier : MonoBehaviour
{
	public string inAppItemName;
    void Start () 
	{
		GetComponent<Button> ().onClick.AddListener (() => {
			Debug.Log(" UHD Trying to purchase "+inAppItemName);

           ConsoliAds.Instance.m_purchaseHandler.Purchase(inAppItemName);

		});       
	}

	void Update(){

		if (!enabled) {

			return;
		}
		// Copies the saved RemoveAds flag into the shared static, so a purchase saved in an
		// earlier session also hides the button.
		if (PlayerPrefs.GetInt ("RemoveAds") == 1) {
			PluginsInitialization.isRemoveAds=true;
		}
		if (name == "RemoveAds" && PluginsInitialization.isRemoveAds==true) {
			gameObject.SetActive (false);
		}
		if (name == "UnlockVehicles" && PlayerPrefs.GetInt ("UnlockVehicles") == 1) {
			gameObject.SetActive (false);
		}
		// UnlockAll hides only when both the vehicle unlock flag and ad removal are set.
		if (name == "UnlockAll" && PlayerPrefs.GetInt ("UnlockVehicles") == 1 && PluginsInitialization.isRemoveAds==true ) {
			gameObject.SetActive (false);
		}
	}
}
