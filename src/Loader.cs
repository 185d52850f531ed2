/*
 * Waits loadingTime seconds in a coroutine, then asks the GooglePlayGamesScript on the object
 * named GooglePlayGames to sign in. That sign-in moves on to the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour {
    
    private GooglePlayGamesScript _googlePlayGames;
    public float loadingTime = 5.0f;
    // Use this for initialization
    void Start () {
        // The object named GooglePlayGames must exist when this starts.
        _googlePlayGames = GameObject.Find("GooglePlayGames").GetComponent<GooglePlayGamesScript>();
        Debug.Log("[+]Start");
        StartCoroutine(loading());
        Debug.Log("[-]Start");
    }

    IEnumerator loading()
    {
        Debug.Log("[+]Loading...");
        yield return new WaitForSeconds(loadingTime);
        _googlePlayGames.Authenticate();
        Debug.Log("[-]Loading...");
    }
}
