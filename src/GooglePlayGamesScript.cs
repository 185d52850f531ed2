/*
 * Sets up Google Play Games sign-in and then moves on to the next scene. Start configures and
 * activates the platform with saved games enabled when the user is not yet signed in. Authenticate
 * signs in; in both outcomes it makes sure a save exists and then loads the scene that follows the
 * current one in build order.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class GooglePlayGamesScript : MonoBehaviour {

    private bool enableDebug = false;
    
	void Awake () {
        
    }

    public void Authenticate()
    {
        SignIn();
    }

    void Start()
    {
        if (!Social.localUser.authenticated)
        {
            Configure();
        }
    }

    private void Configure()
    {
        Debug.Log("Configuring...");
        // Saved games must be enabled in this configuration before InitializeInstance and
        // Activate, which then make Play Games the Social platform.
        PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
        PlayGamesPlatform.InitializeInstance(configuration);
        PlayGamesPlatform.DebugLogEnabled = enableDebug;
        PlayGamesPlatform.Activate();
    }
    private void SignIn()
    {
        Debug.Log("Signing In...");
        Social.localUser.Authenticate((bool success) =>
        {
            // Both branches do the same work, so a failed sign-in still creates the save and
            // advances the scene.
            if (success)
            {
                this.LoadGame();
                Debug.Log("Successfully Signed In...");
                Scene scene = SceneManager.GetActiveScene();
                int index = scene.buildIndex;
                
                // Example: a current build index of 0 loads the scene at index 1.
                SceneManager.LoadScene(++index);
            }
            else
            {
                this.LoadGame();
                Debug.Log("Unable to authenticate the user...");
                Scene scene = SceneManager.GetActiveScene();
                int index = scene.buildIndex;
                SceneManager.LoadScene(++index);
            }
        });
    }

    /// <summary>
    /// A new GameData is made and saved only when loading gives null, so an existing save is left
    /// as it is.
    /// </summary>
    private void LoadGame()
    {
        GameData gameData = DataPersistence.instance.Load();
        if(gameData == null)
        {
            GameData newGameData = new GameData();
            DataPersistence.instance.Save(newGameData);
        }
    }
}
