using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LeaderBoardScript : MonoBehaviour {

    private bool _isAuthenticated;


	// Use this for initialization
	void Start () {
        // Sign-in is checked once at start; signing in later in this scene does not enable the
        // button.
        _isAuthenticated = Social.localUser.authenticated;
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnMouseDown()
    {
        if (_isAuthenticated)
        {
            Debug.Log("Showing the UI Leaderboard...");
            Social.ShowLeaderboardUI();
        }
    }
}
