using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour {
	private int currentSceneIndex;
    // Use this for initialization
    void Start () {
	    // make the gameObjects survive when switching scenes
        DontDestroyOnLoad(this.gameObject);
        // Read once at start; afterwards the index is only changed here, not by other scene loads.
        currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
    }
    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			// Go back one scene; quit when at scene index 1 or lower
            if (currentSceneIndex > 1) {
		        // Decrements the stored index before loading, so repeated presses walk back one
		        // scene each.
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
