/*
 * Handles taps on the results-screen buttons, picking the action from the tapped object's name.
 * Two buttons play ads: a finished rewarded ad doubles the coins through MissionManager, and the
 * missions button then moves to the Missions scene, after a skippable ad when one is ready. The
 * Facebook button posts a caption chosen by the mission status, and replay reloads the current
 * scene. Start must find an object named MissionManager, because the ad, share and coin paths all
 * use it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class GameResultsButtons : MonoBehaviour {

    private string _buttonName;
    private MissionManager _missionMGR;

	// Use this for initialization
	void Start () {
        // The button's action comes from its object name, so renaming the object changes or
        // disables what it does.
        _buttonName = gameObject.name;
        _missionMGR = GameObject.Find("MissionManager").GetComponent<MissionManager>();
	}
	
	void OnMouseDown()
    {
        // Names not listed here do nothing when tapped.
        switch (_buttonName)
        {
            case "button_missions":
                // true adds the move to the Missions scene after the rewarded ad is offered.
                ShowRewardedAd(true);
                break;
            case "button_playVideoAd":
                {
                    // Coins can be doubled only once. When they already have been, this button
                    // does nothing.
                    if (!_missionMGR.isRewardCoinsDoubledAlready())
                    {
                        ShowRewardedAd(false);
                    }
                    break;
                }
            case "button_facebook":
                {

                    // Without a FacebookSharing instance, nothing is posted and the tap is only
                    // logged.
                    if (FacebookSharing.instance != null)
                    {
                        Debug.Log(_missionMGR.getMissionStatus());
                        Debug.Log(_missionMGR.getTotalKills());

                        string missionStatus = _missionMGR.getMissionStatus();

                        // This caption stays when the status is neither accomplished nor failed.
                        string caption = "Share this game on Facebook!";
                        string description = "Support Mayor Rodrigo Duterte and Senator Alan Peter Cayetano!";
                        // The static link fields are set before Post, which runs on the shared
                        // instance.
                        FacebookSharing.GOOGLE_PLAY_URL = "https://play.google.com/store/apps/details?id=com.bratato.duterte";
                        FacebookSharing.PHOTO_URL = "https://lh3.googleusercontent.com/ovCUvfua94kxP7Ci1hjSSDYRPdaI6LGTVBasbZuzVHN7x7kXa1drg13raA9IpywxXqd3ciLD3SMJw7qnVy5bv5YDRzoyEtPa5KN_Y9Wm5ciZp1RvrCWMZoNHEhgrBiUSttZpKOdgiIhDlCzm9407CfMoQNgcKejNM4eQFOC7Ye_dr4ByJJ6HYCge2KeaxAFI77O5-3uSZgGBP3p_aGEHanRyiSQEv93cxL5DDjc_-343YBQSC43_BqaMKHqg2-yUQ08z_2NlbCQn0CHqR2nKnlch8-P2z3HZKko82PvtHSCDOhxCL4mtOv9eai9gubqQaiL-V67vUwGh38fKoKv7bCS1GdIvCPbEyvkRg3m73esx4TDxv68bcjCaqgJRPvbVfNYCtWrpVCYYmcErI3l0Yv7gnMuftYy6WIcXZajpb17lNrvQVg-fqFOryg4BmKKRinc8Z4-r7UD0mfCAaIRMcdE74SWAM4-pTVKRZcVWfUlzMz-U_L4g-Xyd70RgkFQMAvEa__nxwqlOEbzHpeq24gyYj2h_5IyCYcxOcU9an6u6iOmzn4A6YxZT4saeyL9cqA_G=s512-no";
                        switch (missionStatus)
                        {
                            case "MissionAccomplished":
                                caption = "Mission Accomplished!";
                                break;
                            case "MissionFailed":
                                caption = "Mission Failed!";
                                break;
                        }
                        FacebookSharing.instance.Post(caption, description);
                    }
                    else
                    {
                        Debug.Log("FacebookSharing is null");
                    }
                    break;
                }
            case "button_replay":
                // Reloading the active scene by name restarts the current level.
                Scene scene = SceneManager.GetActiveScene();
                SceneManager.LoadScene(scene.name);
                break;
        }
    }

    /// <summary>
    /// The rewarded video is shown only when ready, and its result goes to the coin-doubling
    /// handler. With toMissions, a ready skippable video is shown next, and its handler loads
    /// Missions. When it is not ready, Missions loads at once.
    /// </summary>
    public void ShowRewardedAd(bool toMissions)
    {
        Debug.Log("[+]ShowRewardedAd");
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResultForDoubleCoins };
            Advertisement.Show("rewardedVideo", options);
            Debug.Log("Rewarded VideAd is showing");
        }
        else
        {
            Debug.Log("[]Ad is not yet ready!");
        }
        if (toMissions)
        {

            if (Advertisement.IsReady("skippableVideo"))
            {
                ShowOptions options2 = new ShowOptions { resultCallback = HandleShowResultForMissionsList };
                Advertisement.Show("skippableVideo", options2);
                Debug.Log("Skippable VideoAd is showing");
            }
            else
            {
                SceneManager.LoadScene("Missions");
            }
        }
        Debug.Log("[+]ShowRewardedAd");
    }

    /// <summary>
    /// Missions loads whatever the result, so skipping or a failed ad still leaves the results
    /// screen.
    /// </summary>
    private void HandleShowResultForMissionsList(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.Log("The ad failed to be shown.");
                break;
        }
        SceneManager.LoadScene("Missions");
    }

    /// <summary>
    /// Only a finished ad doubles the coins; a skipped or failed ad gives nothing.
    /// </summary>
    private void HandleShowResultForDoubleCoins(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Debug.Log("Double the Coins Now!!!");
                _missionMGR.doubleTheCoins();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.Log("The ad failed to be shown.");
                break;
        }
    }
}
