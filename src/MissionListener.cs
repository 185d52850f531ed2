using UnityEngine;

/// <summary>
/// Sends the tapped mission's name to the MissionsManager on the parent object.
/// </summary>
public class MissionListener : MonoBehaviour {

    private GameObject Parent;

    private MissionsManager Manager;

    private const string NAME = "name";

	// Use this for initialization
	void Start () {
        Parent = gameObject.transform.parent.gameObject;
	}
	
	void OnMouseDown()
    {
        if(Parent != null)
        {
            Manager = Parent.GetComponent<MissionsManager>();
            if(Manager != null)
            {
                string missionName = getMissionName();
                Manager.inspectMission(missionName);
            }
        }
        else
        {
            Debug.Log("Don't have a parent!");
        }
        
    }

    /// <summary>
    /// Gives "Test" when the prefab does not have this object plus five children or the name part
    /// has no TextMesh.
    /// </summary>
    private string getMissionName()
    {
        string missionName = "Test";
        Transform[] mission = gameObject.GetComponentsInChildren<Transform>(true);
        if(mission.Length == (int)Mission.MissionPrefabParts.LENGTH)
        {
            Transform nameTransform = mission[(int)Mission.MissionPrefabParts.NAME];// 1st child index is for name
            // 0th child is for this item itself
            // 1st child is for the name textmesh
            // 2nd child is for the star textmesh
            // 3rd child is for the dot image
            // 4th child is for the background of that image
            // 5th child is for the lock image

            TextMesh t = nameTransform.gameObject.GetComponent<TextMesh>(); // The name of the mission is a text mesh not string
            if(t != null)
            {
                missionName = t.text;
            }
            else
            {
                Debug.LogError("No TextMesh Object on the Name Object of the Mission Prefab");
            }
        }
        else
        {
            Debug.LogError("Invalid Number of Args. There is something wrong with your Misison Prefab");
        }

        return missionName;
    }
}
