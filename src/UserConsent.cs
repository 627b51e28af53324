/*
 * Shows a consent prompt while no UserConsent value is saved. Once consent exists, enabling hides
 * the prompt and initializes ads. Ok records consent, initializes ads and hides the prompt, and
 * PrivacyPolicy opens the policy link.
 */
using UnityEngine;

public class UserConsent : MonoBehaviour
{
    public string policy = "http://www.gamestudio.example/privacypolicy.html";

    void OnEnable()
    {
            if (PlayerPrefs.GetInt("UserConsent") == 0)
            {
            this.gameObject.SetActive(true);
            }
            else
            {
            this.gameObject.SetActive(false);
            ConsoliAds.Instance.initialize(true);
            }
        }

    public void PrivacyPolicy()
    {
        Application.OpenURL(policy);
    }

    public void Ok()
    {
        PluginsInitialization.isConsent = true;
        ConsoliAds.Instance.initialize(true);

        gameObject.SetActive(false);
        PlayerPrefs.SetInt("UserConsent", 1);

    }
}
