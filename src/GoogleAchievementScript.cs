/*
 * On Start, reads saved progress counters from PlayerPrefs and reports a fully completed
 * achievement to the active social platform for every threshold the stored value has reached. The
 * four groups run in a fixed order: score, coins, stars, then opened levels. Each group is a chain
 * of independent checks rather than an else-if ladder, so one high value reports every lower tier
 * as well. Every report passes 100 percent, and no callback looks at the result, so nothing here
 * retries a report that fails.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GoogleAchievementScript : MonoBehaviour
{
    void Start()
    {
        // A key missing from PlayerPrefs reads as 0, which is below every threshold, so a fresh
        // install reports nothing.
        ScoreAchievements();
        CoinAchievements();
        StarAchievements();
        LevelAchievements();
    }

    // ACHIEVEMENT 1
    private void ScoreAchievements()
    {
        // The checks use >=, so a score of exactly 500 earns this tier, and a score of 3000 passes
        // the 500, 1000 and 2500 checks and sends three reports in one call.
        if (PlayerPrefs.GetInt("scoreValue") >= 500)
        {
            // The callback is empty, so whether the report succeeded is never observed.
            Social.ReportProgress("CgkI-abQ-dcQEAIQBA", 100.0f, (bool success) => {

            });
        }

        if (PlayerPrefs.GetInt("scoreValue") >= 1000)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQBQ", 100.0f, (bool success) => {

            });
        }

        if (PlayerPrefs.GetInt("scoreValue") >= 2500)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQBg", 100.0f, (bool success) => {
            });
        }

        if (PlayerPrefs.GetInt("scoreValue") >= 5000)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQBw", 100.0f, (bool success) => {
            });
        }
        if (PlayerPrefs.GetInt("scoreValue") >= 10000)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQCA", 100.0f, (bool success) => {
            });
        }

        if (PlayerPrefs.GetInt("scoreValue") >= 25000)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQCQ", 100.0f, (bool success) => {
            });
        }

        if (PlayerPrefs.GetInt("scoreValue") >= 50000)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQCg", 100.0f, (bool success) => {
            });
        }
    }

    // ACHIEVEMENT 2
    private void CoinAchievements()
    {
        // coinsValue is a spendable balance that the shop lowers, so these tiers test what the
        // player holds when this runs, not the total earned.
        if (PlayerPrefs.GetInt("coinsValue") >= 500)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQCw", 100.0f, (bool success) => {

            });
        }

        if (PlayerPrefs.GetInt("coinsValue") >= 1000)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQDA", 100.0f, (bool success) => {

            });
        }

        if (PlayerPrefs.GetInt("coinsValue") >= 2500)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQDQ", 100.0f, (bool success) => {
            });
        }

        if (PlayerPrefs.GetInt("coinsValue") >= 5000)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQDg", 100.0f, (bool success) => {
            });
        }
        if (PlayerPrefs.GetInt("coinsValue") >= 10000)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQDw", 100.0f, (bool success) => {
            });
        }

        if (PlayerPrefs.GetInt("coinsValue") >= 20000)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQEQ", 100.0f, (bool success) => {
            });
        }

        if (PlayerPrefs.GetInt("coinsValue") >= 50000)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQEg", 100.0f, (bool success) => {
            });
        }
    }

    // ACHIEVEMENT 3
    private void StarAchievements()
    {
        // Star tiers are 6, 24, 48 and 72, checked the same cumulative way.
        if (PlayerPrefs.GetInt("starsValue") >= 6)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQFA", 100.0f, (bool success) => {

            });
        }

        if (PlayerPrefs.GetInt("starsValue") >= 24)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQFQ", 100.0f, (bool success) => {

            });
        }

        if (PlayerPrefs.GetInt("starsValue") >= 48)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQFg", 100.0f, (bool success) => {
            });
        }

        if (PlayerPrefs.GetInt("starsValue") >= 72)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQFw", 100.0f, (bool success) => {
            });
        }
    }

    // ACHIEVEMENT 4
    private void LevelAchievements()
    {
        // Level checks use a strict >, unlike the other groups: a stored 1 earns nothing, 2 earns
        // the first tier, and 9 earns the first two.
        if (PlayerPrefs.GetInt("levelOpenAct1") > 1)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQAQ", 100.0f, (bool success) => {

            });
        }

        if (PlayerPrefs.GetInt("levelOpenAct1") > 8)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQGA", 100.0f, (bool success) => {

            });
        }

        if (PlayerPrefs.GetInt("levelOpenAct1") > 16)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQGQ", 100.0f, (bool success) => {
            });
        }

        if (PlayerPrefs.GetInt("levelOpenAct1") > 24)
        {
            Social.ReportProgress("CgkI-abQ-dcQEAIQGg", 100.0f, (bool success) => {
            });
        }
    }
}
