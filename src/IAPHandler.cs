/*
 * Applies a successful purchase by product name and saves flags in PlayerPrefs. Removing ads also
 * hides the banner, and unlocking sets the vehicle keys 0 through 4.
 */
using UnityEngine;

public class IAPHandler : MonoBehaviour {

public void Success(Sdkbox.Product m_product)
	{
		Debug.Log("Purchase Successful:"+m_product.name);
	string tempName = m_product.name;
	// An unknown product name matches no case and has no effect.
	switch (tempName) {
	case "RemoveAds":
		RemoveAds ();
		break;
	case "UnlockAll":
		RemoveAds ();
		UnlockAllVehicles ();
		break;
	case "UnlockVehicles":
		UnlockAllVehicles ();
		break;
	}

	}
	public void RemoveAds(){
		PlayerPrefs.SetInt("RemoveAds", 1);
		ConsoliAds.Instance.HideBanner();
            PluginsInitialization.isRemoveAds = true;



	}

	public void UnlockAllVehicles(){
		PlayerPrefs.SetInt ("UnlockVehicles", 1);
	int k = 5;
	for (int i = 0; i < k; i++) {
		PlayerPrefs.SetInt ("Vehicle" + i, 1);
	}
	}
}
