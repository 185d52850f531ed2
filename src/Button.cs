/*
 * Handles scene navigation on click, with the object's own name picking the action. "PlayNow"
 * loads the next scene by build index, "Back" and "MissionsBack" load named scenes, and "Quit"
 * exits; any other name does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Button : MonoBehaviour {

	private string objectName;

	// Use this for initialization
	void Start () {
		objectName = gameObject.name;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		processEvent (gameObject.name);
	}

	void processEvent(string buttonName){
		switch (buttonName) {
		case "PlayNow":
			int sceneIndex = SceneManager.GetActiveScene ().buildIndex;
			SceneManager.LoadScene (++sceneIndex);
			break;
		case "Back":
			SceneManager.LoadScene ("Missions");
			break;

		case "MissionsBack":
			SceneManager.LoadScene ("Start");
			break;
		case "Quit":
			Application.Quit ();
			break;
		}
	}
}
