using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour {
	private static BackButton instance;
	private int currentSceneIndex;
    // Use this for initialization
    void Start () {
        // One copy is kept across scenes; the copy made when its scene is entered again goes.
        if (instance != null && instance != this) {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
	    // make the gameObjects survive when switching scenes
        DontDestroyOnLoad(this.gameObject);
    }
    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The scene shown now, however it was reached.
            currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
			// Go back one scene; quit when at scene index 1 or lower
            if (currentSceneIndex > 1) {
		        // Loads the scene before the one shown.
		        SceneManager.LoadScene( currentSceneIndex -= 1);
            }
            else
            {
                // Index 1 or lower quits instead of loading.
                Application.Quit();
            }
        }
    }
}
