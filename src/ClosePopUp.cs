/*
 * Closes a popup on click. If PopUpManagerName is set, it calls destroyPopUp on the PopUp under
 * that name. Otherwise it asks "MissionManager" to hide the mission result popup. A missing object
 * is ignored.
 */
using UnityEngine;

public class ClosePopUp : MonoBehaviour {

	public string PopUpManagerName;
	private PopUp _popUpManager;
	private MissionManager _missionManager;

	void OnMouseDown(){
		Debug.Log ("Close Button is touched!");
		if (!string.IsNullOrEmpty (PopUpManagerName)) {
			GameObject go = GameObject.Find (PopUpManagerName);
			if (go != null) {
				_popUpManager = go.GetComponent<PopUp> ();
				_popUpManager.destroyPopUp ();
			}
		} else {
			GameObject go = GameObject.Find ("MissionManager");
			if (null != go) {
				_missionManager = go.GetComponent<MissionManager> ();
				_missionManager.hideMissionAccomplishedOrFailedPopUp ();
			}
		}

	}
}
