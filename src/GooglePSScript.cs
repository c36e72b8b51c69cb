/*
 * Sets up Google Play Games as the social platform, signs the player in, and keeps the stored
 * score and the leaderboard in step. A successful score report is followed by loading the player's
 * leaderboard entry back into PlayerPrefs. Both button handlers push the score first. They then
 * open the achievements or leaderboard screen, and if the player is not signed in they sign in
 * first and open the screen only after success.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class GooglePSScript : MonoBehaviour
{
    /// <summary>
    /// Awake runs before Start on objects in the same scene, so Social calls made from their Start
    /// methods go to Play Games.
    /// </summary>
    private void Awake()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.
            Builder().Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        // Activate the Play Games platform. This will make it the default
        // implementation of Social.Active
        PlayGamesPlatform.Activate();

        // Sign-in is asynchronous, and the stored score is pushed only from the success branch of
        // the callback.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Login successful!");
                PushScoreToGP();
            }
            else
            {
                Debug.LogWarning("Failed to sign in with Google Play Games.");
            }
        });
    }

    public void AchievecementButton()
    {
        PushScoreToGP();
        // When the player is already signed in the screen opens at once; otherwise it opens only
        // inside the sign-in callback.
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("Login successful!");
                    PlayGamesPlatform.Instance.ShowAchievementsUI();
                }
                else
                {
                    Debug.LogWarning("Failed to sign in with Google Play Games.");
                }
            });
        }
    }

    public void LeaderboardButton()
    {
        PushScoreToGP();
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("CgkI-abQ-dcQEAIQAg");
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("Login successful!");
                    PlayGamesPlatform.Instance.ShowLeaderboardUI("CgkI-abQ-dcQEAIQAg");
                }
                else
                {
                    Debug.LogWarning("Failed to sign in with Google Play Games.");
                }
            });
        }
    }

    public void PushScoreToGP()
    {
        // Reports the value saved under scoreValue, and fetches the leaderboard entry only if the
        // report succeeds.
        Social.ReportScore(PlayerPrefs.GetInt("scoreValue"), "CgkI-abQ-dcQEAIQAg", (bool successRes) =>
        {
            if (successRes)
            {
                GetScoreFromGP();
            }
            else
            {
                Debug.Log("Gagal Push Score");
            }
        });
    }

    public void GetScoreFromGP()
    {
        // Requests up to 100 all-time public scores centred on the player, but the callback reads
        // only the player's own score.
        PlayGamesPlatform.Instance.LoadScores("CgkI-abQ-dcQEAIQAg",
    LeaderboardStart.PlayerCentered,
    100,
    LeaderboardCollection.Public,
    LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) =>
    {
        // Overwrites the local scoreValue with the leaderboard value, converted from long to int.
        PlayerPrefs.SetInt("scoreValue", Convert.ToInt32(data.PlayerScore.value));
    });
    }
}
