/*
 * Builds the mission-select map from a fixed table of six missions, each with a position written
 * as x:y:z text. At Start, saved progress is merged into each mission and one marker prefab is
 * instantiated per mission. Each marker is parented under this object and given its icon state,
 * position, name and background width. The merged missions are kept by name in UpdatedMissions,
 * which inspectMission reads on a click to fill and open the mission pop-up. Only Cebu, Makati and
 * Muntinlupa read saved data.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class MissionsManager : MonoBehaviour
{
    /// <summary>
    /// Separates x, y and z in each Location string and is handed to the Mission constructor along
    /// with the entry.
    /// </summary>
    private const char LOCATION_DELIMITER = ':';

    public GameObject missionPrefab;
    public GameObject missionPopUpPrefab;

    private GameObject loadingPrefab;
    private PopUp PopUpManager;
    /// <summary>
    /// PredefinedMissions is the fixed table; UpdatedMissions holds the missions after saved
    /// progress is applied and is the one looked up on clicks.
    /// </summary>
    private Dictionary<string, Mission> PredefinedMissions;
    private Dictionary<string, Mission> UpdatedMissions;
    
    //Constructor
    public MissionsManager()
    {
        // Keys match each mission's Name, and clicks look missions up by that string. Example:
        // Cebu's Location text is "-2.57:-1.65:0".
        PredefinedMissions = new Dictionary<string, Mission>()
        {
            {
                "Cebu", new Mission
                {
                    Name = "Cebu",
                    Location = "-2.57"+LOCATION_DELIMITER+"-1.65"+LOCATION_DELIMITER+"0",
                    Description = "SUPRESS CRIME!" + Environment.NewLine + "Kill 30 Enemies!" //Mission #1
                }

            },
            {
                "Makati", new Mission
                {
                    Name = "Makati",
                    Location = "-4.45"+LOCATION_DELIMITER+"2.5"+LOCATION_DELIMITER+"0",
                    Description = "STOP CORRUPTION!" + Environment.NewLine + "Kill 90 Enemies!" //Mission #2
                }

            },
            {
                "Muntinlupa", new Mission
                {
                    Name = "Muntinlupa",
                    Location = "-4.55"+LOCATION_DELIMITER+"0.95"+LOCATION_DELIMITER+"0",
                    Description = "GET RID OF DRUGS!" + Environment.NewLine + "Kill 60 Enemies!" //Mission #3
                }

            },
            {
                "Coming Soon 1", new Mission
                {
                    Name = "Coming Soon 1",
                    Location = "-6.28"+LOCATION_DELIMITER+"-2.07"+LOCATION_DELIMITER+"0",
                    Description = "Coming Soon!"
                }

            },
            {
                "Coming Soon 2", new Mission
                {
                    Name = "Coming Soon 2",
                    Location = "-1.38"+LOCATION_DELIMITER+"-2.63"+LOCATION_DELIMITER+"0",
                    Description = "Coming Soon!"
                }

            },
            {
                "Coming Soon 3", new Mission
                {
                    Name = "Coming Soon 3",
                    Location = "-3.29"+LOCATION_DELIMITER+"-3.48"+LOCATION_DELIMITER+"0",
                    Description = "Coming Soon!"
                }

            }
        };

        // Filled by SyncMissionsData with Dictionary.Add, which throws on a repeated key, so
        // initializeMissions can run only once per instance.
        UpdatedMissions = new Dictionary<String, Mission>();

    }

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        // The pop-up helper must sit on this same GameObject.
        PopUpManager = gameObject.GetComponent<PopUp>();
        // GameObject.Find only finds active objects, so "Loading" must be active when Start runs;
        // it is hidden once the markers are built.
        loadingPrefab = GameObject.Find("Loading");
        initializeMissions();
        deactivateLoading();
    }

    private void deactivateLoading()
    {
        if (loadingPrefab.activeInHierarchy)
        {
            loadingPrefab.SetActive(false);
        }
    }

    /// <summary>
    /// Relies on the loading object found in Start.
    /// </summary>
    public void activateLoading()
    {
        if (!loadingPrefab.activeInHierarchy)
        {
            loadingPrefab.SetActive(true);
        }
    }

    private void initializeMissions()
    {
        foreach (KeyValuePair<string, Mission> mission in PredefinedMissions)
        {
            // Saved progress is applied before instantiation so the marker is built from the
            // merged mission.
            Mission actualMission = SyncMissionsData(mission.Key, new Mission(mission.Value, LOCATION_DELIMITER));
            // The instance is first placed in world space; placeMissionToScene later sets its main
            // holder's local position after parenting.
            GameObject missionInstance = Instantiate(missionPrefab, actualMission.getVector3Position(), missionPrefab.transform.rotation);
            attachToMissionsListObject(missionInstance);
            placeMissionToScene(missionInstance, actualMission);
        }
    }

    private Mission SyncMissionsData(string missionID, Mission mission)
    {

        // The three branches apply the same fields. Any other ID, such as the placeholders, skips
        // saved data but is still stored.
        if (missionID.Equals("Cebu"))
        {
            MissionData missionCebu = getMissionData(missionID);
            if (missionCebu != null)
            {
                mission.setIsMissionCurrent(missionCebu.isMissionActive);
                mission.setIsMissionDone(missionCebu.isMissionDone);
                // Marked downloaded only when a saved record exists.
                mission.setIsDownloaded(true);
                mission.setIsMissionLocked(missionCebu.isMissionLocked);
                mission.setTotalKills(missionCebu.totalKills);
            }
        }
        else if (missionID.Equals("Makati"))
        {
            MissionData missionMakati = getMissionData(missionID);
            if (missionMakati != null)
            {
                mission.setIsMissionCurrent(missionMakati.isMissionActive);
                mission.setIsMissionDone(missionMakati.isMissionDone);
                mission.setIsDownloaded(true);
                mission.setIsMissionLocked(missionMakati.isMissionLocked);
                mission.setTotalKills(missionMakati.totalKills);
            }
        }
        else if (missionID.Equals("Muntinlupa"))
        {
            MissionData data = getMissionData(missionID);
            if (data != null)
            {
                mission.setIsMissionCurrent(data.isMissionActive);
                mission.setIsMissionDone(data.isMissionDone);
                mission.setIsDownloaded(true);
                mission.setIsMissionLocked(data.isMissionLocked);
                mission.setTotalKills(data.totalKills);
            }
        }

        Debug.Log("Mission: " + missionID + " was added to UpdatedMissions...");
        UpdatedMissions.Add(missionID, mission);
        return mission;
    }

    private MissionData getMissionData(string missionName)
    {
        // Loads the save again on each call, once per real mission at startup. Returns the first
        // record whose name matches, or null when there is no save or no match.
        GameData data = DataPersistence.instance.Load();

        if (data != null)
        {
            MissionData[] datas = data.missions;
            for (int i = 0; i < datas.Length; i++)
            {
                if (missionName.Equals(datas[i].missionName))
                {
                    return datas[i];
                }
            }
        }

        return null;
    }

    private void placeMissionToScene(GameObject missionPrefabInstance, Mission actualMission)
    {
        // The true argument includes inactive children, and the result also holds the root itself.
        // The indices below assume the prefab's hierarchy order matches MissionPrefabParts.
        Transform[] childTransforms = missionPrefabInstance.GetComponentsInChildren<Transform>(true);

        // A prefab whose child count differs is only logged and left unconfigured.
        if (childTransforms.Length == (int)Mission.MissionPrefabParts.LENGTH)
        {
            Transform mainMissionPrefab = childTransforms[(int)Mission.MissionPrefabParts.MAINHOLDER];
            Transform mission = childTransforms[(int)Mission.MissionPrefabParts.NAME];
            Transform starIcon = childTransforms[(int)Mission.MissionPrefabParts.STAR];
            Transform notStartedIcon = childTransforms[(int)Mission.MissionPrefabParts.DOT];
            Transform missionBG = childTransforms[(int)Mission.MissionPrefabParts.BACKGROUND];
            Transform lockedIcon = childTransforms[(int)Mission.MissionPrefabParts.LOCKEDICON];
            updateMissionAccomplished(starIcon, notStartedIcon, lockedIcon, actualMission);
            updateMissionPosition(mainMissionPrefab, actualMission);
            // The name is written before updateBGSize so the background is sized from the new
            // text.
            updateMissionName(mission, actualMission);
            updateBGSize(mission, missionBG);
        }
        else
        {
            Debug.LogError("Invalid Number of Args!Check your Mission Prefab...");
        }
    }

    private void attachToMissionsListObject(GameObject missionInstance)
    {
        // The marker becomes a child of this object, so the local positions set later are relative
        // to it.
        missionInstance.transform.parent = gameObject.transform;
    }

    private void updateMissionAccomplished(Transform star, Transform dot, Transform lockedIcon, Mission mission)
    {
        // If any icon is missing, nothing is changed.
        if (star != null && dot != null && lockedIcon != null)
        {
            // Done shows only the star; not done but current shows the dot; anything else shows
            // the lock.
            if (mission.isMissionDone())
            {
                star.gameObject.SetActive(true);
                dot.gameObject.SetActive(false);
                lockedIcon.gameObject.SetActive(false);
            }
            else
            {
                star.gameObject.SetActive(false);
                if (mission.isMissionCurrent())
                {
                    dot.gameObject.SetActive(true);
                    lockedIcon.gameObject.SetActive(false);
                }
                else
                {
                    dot.gameObject.SetActive(false);
                    lockedIcon.gameObject.SetActive(true);
                }
            }
        }
    }

    private void updateBGSize(Transform missionName, Transform Background)
    {

        string nameText = missionName.GetComponent<TextMesh>() != null ? missionName.GetComponent<TextMesh>().text : string.Empty;

        //actual background size and position
        float bgXpos = Background.transform.localPosition.x;
        float bgYpos = Background.transform.localPosition.y;
        float bgZpos = Background.transform.localPosition.z;
        //actual scale
        float xScale = Background.transform.localScale.x;
        float yScale = Background.transform.localScale.y;
        float zScale = Background.transform.localScale.z;

        // An empty or missing name leaves the background untouched.
        if (nameText != string.Empty)
        {
            int characterCountIfMonoSpaced = nameText.Length;
            // Width is 0.25 per character and the x position is half that width. Example: "Coming
            // Soon 1" has 13 characters, giving scale 3.25 at x 1.625.
            xScale = (characterCountIfMonoSpaced * 0.25f); //as per formula
            bgXpos = (xScale / 2);

            // Short names get 0.5 more on both values, e.g. "Cebu" goes from scale 1.0 and x 0.5
            // to 1.5 and 1.0.
            if (characterCountIfMonoSpaced <= 11) //formula is not perfect! some correction is needed
            {
                bgXpos = bgXpos + 0.5f;
                xScale = xScale + 0.5f;
            }

            Vector3 newScale = new Vector3(xScale, yScale, zScale);
            Vector3 newPos = new Vector3(bgXpos, bgYpos, bgZpos);
            Background.transform.localScale = newScale;
            Background.transform.localPosition = newPos;
        }

    }

    private void updateMissionPosition(Transform mainMissionPrefab, Mission actualMission)
    {
        // Uses the mission's parsed position as a local offset under this object.
        mainMissionPrefab.localPosition = actualMission.getVector3Position();
    }

    private void updateMissionName(Transform name, Mission actualMission)
    {
        TextMesh textMesh = name.GetComponent<TextMesh>();
        if (textMesh != null)
        {
            textMesh.text = actualMission.Name;
        }
    }

    public void inspectMission(string missionName)
    {
        // Clicks are ignored while any pop-up is open.
        if (!PopUpManager.isPopUpOpen()) //To avoid pop up duplication or pop up overlapping
        {
            Mission clickedMission;
            // Reads the synced mission, so the pop-up reflects saved progress.
            UpdatedMissions.TryGetValue(missionName, out clickedMission);

            Debug.Log("Mission Name: " + clickedMission.Name);
            Debug.Log("Mission Location: " + clickedMission.getVector3Position());
            Debug.Log("Mission Accomplished: " + clickedMission.isMissionDone());
            Debug.Log("Mission Current: " + clickedMission.isMissionCurrent());
            Debug.Log("Mission Locked: " + clickedMission.isMissionLocked());

            updateMissionPopUp(missionPopUpPrefab, clickedMission);
        }
        else
        {
            Debug.Log("Can't Process the click because the PopUp is currently Open!");
        }
    }

    private void updateMissionPopUp(GameObject missionPopUpPrefab, Mission mission)
    {
        if (missionPopUpPrefab != null)
        {
            // Details are filled before the pop-up is created; nothing happens if no pop-up prefab
            // is assigned.
            PopUpManager.updateDetails(missionPopUpPrefab, mission);
            PopUpManager.createPopUp(missionPopUpPrefab);
        }
    }
}
