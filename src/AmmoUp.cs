/*
 * Ammo pickup whose name, type and count are replaced in Start by PowerUpsManager, which receives
 * the inspector values for name and count as input. If no PowerUpsManager object exists, an error
 * is logged and the inspector values stay. Only the type can be changed afterwards.
 */
using UnityEngine;

public class AmmoUp : MonoBehaviour {

	public string ammoName;
	public int count;
	public string type;

	private PowerUpsManager _powerUpsManager;

	void Start () {
		GameObject powerUpsManagerObject = GameObject.Find ("PowerUpsManager");
		_powerUpsManager = powerUpsManagerObject != null ? powerUpsManagerObject.GetComponent<PowerUpsManager>() : null;

		if (_powerUpsManager != null) {
			ammoName = _powerUpsManager.getAmmoToBeGiven (ammoName);
			type = _powerUpsManager.getAmmoType();
			count = _powerUpsManager.getAmmoCountToBeGiven(count);

			Debug.Log("Ammo: " + ammoName);
			Debug.Log("Ammo Count: " + count);
			Debug.Log("Type: " + type);
		} else {
			Debug.LogError("Power Ups Manager Does Not Exists!");
		}

	}

	public int Count{
		get{return count;}
	}

	public string AmmoName{
		get{return ammoName;}
	}

	public string Type{
		get{return type;}
		set{type = value;}
	}
}
