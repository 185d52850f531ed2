/*
 * Clicking this object opens the platform leaderboard screen, but only when the local user is
 * signed in.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LeaderBoardScript : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	    
	}

    void OnMouseDown()
    {
        if (Social.localUser.authenticated)
        {
            Debug.Log("Showing the UI Leaderboard...");
            Social.ShowLeaderboardUI();
        }
    }
}
