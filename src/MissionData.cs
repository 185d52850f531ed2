/*
 * A serializable save record for each mission, which GameData looks up by missionName.
 */
using UnityEngine;

[System.Serializable]
public class MissionData {

    public string missionName;
    public int totalKills;
    public bool isMissionDone;
    public bool isMissionActive;
    public bool isMissionLocked;
}
