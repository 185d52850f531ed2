/*
 * Relays a click on this object to the PopUp on the object named in PopUpManagerContainer, passing
 * its own TextMesh text as the command, so the label PopUp wrote decides whether the click loads a
 * mission. Each missing link logs an error and stops.
 */
using UnityEngine;

public class PopUpButton : MonoBehaviour {
	public string PopUpManagerContainer;
	private PopUp _popUpManager;

	void OnMouseDown()
	{
		
		Debug.Log("PopUpButton Button is touched!");
		if ( !string.IsNullOrEmpty(PopUpManagerContainer)) {
			GameObject popup = GameObject.Find(PopUpManagerContainer);
			if (popup != null) {
				_popUpManager = popup.GetComponent<PopUp>();
				TextMesh tm   = getTextMesh();
				if (tm != null) {
					string buttonTextName = tm.text;
					if( !string.IsNullOrEmpty(buttonTextName) ) {
						_popUpManager.fireButton(buttonTextName);
					}else{
						Debug.LogError("buttonTextName is Null or Empty!");
					}
				}else{
					Debug.LogError("TextMesh is Null!");
				}
			}else{
				Debug.LogError("PopUpManager is Null!");
			}
		}else{
			Debug.LogError("Please provide the container object of the PopUpManager...");
		}
	}

	private TextMesh getTextMesh()
	{
		TextMesh tm = gameObject.GetComponent<TextMesh>();
		return tm;
	}
}
