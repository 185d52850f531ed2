/*
 * Fills a mission pop-up's text meshes from a Mission, tracks whether a pop-up instance exists,
 * and loads the mission's scene when its button is pressed. createPopUp instantiates the prefab
 * and marks the state open; destroyPopUp removes it and clears the state. updateDetails stores the
 * mission, so that fireButton, called later with the clicked label's text, knows which scene to
 * load. The four string properties ignore null or empty values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopUp : MonoBehaviour {

	private const string ACTIVE_MISSION 	= "ACTIVE";
	private const string DONE_MISSION 		= "ACCOMPLISHED";
	private const string LOCKED_MISSION 	= "LOCKED";
	private const string START_MISSION 		= "START";
	private const string DOWNLOAD_MISSION 	= "DOWNLOAD";
	private const string REVISIT_MISSION 	= "REVISIT";
	private const string HIGH_SCORE	 		= "Total Kills: ";
	private const string COMING_SOON 		= "Coming Soon";
	private string _headerText			= null;
	private string _descriptionText 	= null;
	private string _highScoreText 		= null;
	private string _buttonText 			= null;  
	private GameObject PopUpInstance;
	private MissionsManager missionsManager;
	private Mission currentMission;
	private bool isPopUpState;
	// Use this for initialization
	void Start () {
		missionsManager = GameObject.Find("MissionsList").GetComponent<MissionsManager>();
	}
	
	public string Header
	{
		get { return _headerText;}
		set
		{
			if( !string.IsNullOrEmpty(value))
				_headerText = value;
			else
				Debug.LogError("Header is Empty!");
		}
	}
	
	public string Description{
		get { return _descriptionText;}
		set{ 
			if( !string.IsNullOrEmpty(value)) 
				_descriptionText = value;
			else 
				Debug.LogError("Header is Empty!");
		}
	}
	
	public string HighScore{
		get { return _highScoreText;}
		set{
			if( !string.IsNullOrEmpty(value))
				_highScoreText = value;
			else
				Debug.LogError("Header is Empty!");
		}
	}
	
	public string ButtonText{
		get { return _buttonText;}
		set{ 
			if( !string.IsNullOrEmpty(value)) 
				_buttonText = value;
			else
				Debug.LogError("Header is Empty!");
		}
	}

	public void updateDetails(GameObject missionPopUpPrefab, Mission mission)
	{
		setCurrentMission(mission);
		// With true, inactive children are included; index 0 is the prefab root, and slots 1 to 5
		// follow the prefab's hierarchy order, so reordering its children changes which mesh
		// receives which text.
		Transform[] childTransforms = missionPopUpPrefab.GetComponentsInChildren<Transform>(true);
		GameObject parent = this.gameObject;
		if (parent != null) {
			// Texts are written only when this component sits on the object named MissionsList;
			// the mission is stored either way.
			if( parent.name == "MissionsList")
			{
				Transform popUpPanel  = childTransforms[0];
				Transform Header    = childTransforms[1];
				Transform Description = childTransforms[2];
				Transform HighScore   = childTransforms[3];
				Transform ImageHolder = childTransforms[4];
				Transform ActiveButton= childTransforms[5];
				
				
				updateHeader(Header, mission);
				updateDescription(Description, mission);
				updateHighScore(HighScore, mission);
				updateActiveButton(ActiveButton, mission);
			}else{
				Debug.LogError("Invalid Parent..");
			}

		}else{
			Debug.LogError("ERROR! MissionsListHOlder is Null.");
		}
	}

	public bool isPopUpOpen()
	{
		return isPopUpState;
	}

	public void createPopUp(GameObject missionPopUpPrefab)
	{
		isPopUpState = true;
		PopUpInstance = Instantiate(missionPopUpPrefab);
		Debug.Log("PopUp Created: " + PopUpInstance.GetInstanceID());
	}

	public void destroyPopUp()
	{
		if (PopUpInstance != null) {
			int instanceID = PopUpInstance.GetInstanceID();
			Debug.Log ("Destroying " + instanceID);
			// DestroyImmediate removes the object at once, and Unity's overloaded == then reports
			// the reference as null, which is what clears the open state.
			DestroyImmediate(PopUpInstance); 
			if (PopUpInstance == null) {
				isPopUpState = false;
				Debug.Log("Destroyed...");
			}else{
				Debug.LogError("Can't Destroy the PopUp!");
			}
		}
	}

	private void updateDescription(Transform Description, Mission mission)
	{
		TextMesh textMesh = Description.GetComponent<TextMesh>();
		if (textMesh != null) {
			textMesh.text = mission.Description;
		}else{
			Debug.Log("Error!");
		}
	}

	private void updateHighScore(Transform highScore, Mission mission)
	{
		TextMesh textMesh = highScore.GetComponent<TextMesh>();
		if (textMesh != null) {
			// For example, 42 kills shows as Total Kills: 42.
			textMesh.text = HIGH_SCORE + mission.getTotalKills().ToString();
		}else{
			Debug.Log("Error!");
		}
	}
	
	private void updateActiveButton(Transform activeButton, Mission mission)
	{
		
		TextMesh textMesh = activeButton.GetComponent<TextMesh>();
		if (textMesh != null) {
			// This label is later sent back through fireButton, so only START and REVISIT lead to
			// a scene load; Coming Soon does nothing.
			if (mission.isMissionDownloaded()) {
				if (mission.isMissionDone()) {
					textMesh.text = REVISIT_MISSION;
				}else{
					textMesh.text = START_MISSION;
				}
				
			}else{
				textMesh.text = COMING_SOON;
			}
		}else{
			Debug.Log("Error!");
		}
	}

	private void updateHeader(Transform Header, Mission mission)
	{
		TextMesh textMesh = Header.GetComponent<TextMesh>();
		if (textMesh != null) {
			// Checked in the order current, done, locked; a mission matching none keeps the mesh's
			// existing text, which is still copied into Header.
			if (mission.isMissionCurrent())
			{
				textMesh.text = ACTIVE_MISSION;
			}else if (mission.isMissionDone()){
				textMesh.text = DONE_MISSION;
			}else if (mission.isMissionLocked()){
				textMesh.text = LOCKED_MISSION;
			}
			this.Header = textMesh.text;
		}else{
			Debug.LogError("TextMesh Object does not exists!");
		}
	}

	private void setCurrentMission(Mission m)
	{
		currentMission = m;
	}
	
	public void fireButton(string buttonStringName)
	{
		Debug.Log("Fire Button is touched! Name: " + buttonStringName);
		// Only the labels START or REVISIT act, and only after updateDetails has set a mission;
		// the scene loaded is named by the mission's Name.
		if (buttonStringName.Equals(START_MISSION) || buttonStringName.Equals(REVISIT_MISSION)) {
			if (currentMission != null) 
			{
				string missionName 	= currentMission.Name;
				bool isLocked		= currentMission.isMissionLocked();
				if (!isLocked) {
					Debug.Log("Loading Mission: " + missionName);
					if (missionsManager != null ) {
						// The loading display is switched on before LoadScene replaces the scene.
						missionsManager.activateLoading();
					}
					SceneManager.LoadScene(missionName);
				}else{
					Debug.Log("Can't Load..Mission is still locked...");
				}

			}
		}
		
		
	}
	

}
