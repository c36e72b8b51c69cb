/*
 * Plays the "skipableVideo" Unity Ads placement on request. A fully watched ad adds coinsEarn to
 * the "coinsValue" PlayerPrefs key and refreshes two coin labels. The watch button is hidden once
 * counter is at least 5 when a finished result arrives.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{
    [SerializeField] private Text[] textCoinsValue;
    [SerializeField] private int coinsEarn;
    [SerializeField] private GameObject buttonWatchAds;
    private int counter;

    public void ShowRewardedAd()
    {
        // Counted before the readiness check, so attempts with no ad shown also move toward the
        // limit of five.
        counter++;
        // When the placement is not ready nothing plays and HandleShowResult is not called.
        if (Advertisement.IsReady("skipableVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("skipableVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // GetInt returns 0 for a missing key, so the first reward starts from zero.
                PlayerPrefs.SetInt("coinsValue", PlayerPrefs.GetInt("coinsValue") + coinsEarn);
                // Requires at least two labels in textCoinsValue.
                textCoinsValue[0].text = PlayerPrefs.GetInt("coinsValue").ToString();
                textCoinsValue[1].text = PlayerPrefs.GetInt("coinsValue").ToString();
                if (counter >= 5)
                {
                    buttonWatchAds.SetActive(false);
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
