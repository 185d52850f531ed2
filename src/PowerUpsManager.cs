/*
 * Spawns an ammo pickup prefab at a random x at a fixed interval, and tells pickups which ammo
 * they grant and how much, then adds it through the StoreManager. Calls are meant in order:
 * getAmmoToBeGiven stores the chosen name, getAmmoType looks up and stores that name's type, and
 * getAmmoCountToBeGiven uses the stored type for its default amount.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpsManager : MonoBehaviour {

	public GameObject ammoUpToGive;
	public int bulletToGive = 25, bombToGive = 2;
	public float ammoUpGenerationInterval = 10.0f;
	public float maxLeftPosition = -12.0f;
	public float maxRightPosition = 12.0f;

	private string _currentAmmoNameGiven = string.Empty;
	private string _currentAmmoTypeGiven = "BULLET";
	private StoreManager _storeMGR;
	/// <summary>
	/// Names of every bullet prefab followed by every bomb prefab defined in the StoreManager,
	/// filled once in Start.
	/// </summary>
	private List<string> _powerUPList = new List<string>();

	// Use this for initialization
	void Start () {
		_storeMGR = GameObject.Find("StoreManager").GetComponent<StoreManager>();
		initializePowerUpList();
		// The first spawn comes after ammoUpGenerationInterval seconds, then one every interval
		// (10, 20, 30 s with the default of 10) until cancelInvoke stops it.
		InvokeRepeating("generateAmmoUp", ammoUpGenerationInterval, ammoUpGenerationInterval);
	}

	private void generateAmmoUp()
	{
		if (ammoUpToGive != null) {
			float positionToSpawn = Random.Range(maxLeftPosition, maxRightPosition);
			Vector3 spawnPosition ;
			spawnPosition = new Vector3();
			// Height comes from the prefab and depth from this manager; x is random between the
			// bounds, anywhere from -12 to 12 by default.
			spawnPosition.y = ammoUpToGive.transform.position.y;
			spawnPosition.z = gameObject.transform.position.z;
			spawnPosition.x = positionToSpawn;
			Instantiate(ammoUpToGive, spawnPosition, gameObject.transform.rotation); 
		}
	}

	public void cancelInvoke()
	{
		CancelInvoke("generateAmmoUp");
	}

	private void initializePowerUpList()
	{
		Debug.Log("[+]initializePowerUpList");
		if (_storeMGR != null) {
			List<GameObject> bullets = _storeMGR.DEFINED_BULLET_PREFAB;
			for(int i = 0; i < bullets.Count; i++)
			{
				_powerUPList.Add(bullets[i].name);
			}

			List<GameObject> bombs = _storeMGR.DEFINED_BOMB_PREFAB;
			for(int i = 0; i < bombs.Count; i++)
			{
				_powerUPList.Add(bombs[i].name);
			}
		}
		Debug.Log("[-]initializePowerUpList");
	}

	public string getAmmoToBeGiven(string ammo)
	{
		// An empty name means pick one at random from the list, while a given name is kept as is;
		// either way it becomes the name getAmmoType looks up.
		if (ammo == string.Empty) {
			int countAll = _powerUPList.Count;
			Debug.Log("POWER UP LIST COUNT: " + countAll);
			int randomItem = Random.Range(1, countAll);
			_currentAmmoNameGiven = _powerUPList[randomItem];
		}else{
			_currentAmmoNameGiven = ammo;
		}
		return _currentAmmoNameGiven;
	}

	public int getAmmoCountToBeGiven(int amount)
	{
		// A 0 asks for the default of the type last found by getAmmoType: 25 for BULLET, 2 for
		// BOMB. Any other type returns 0, and a nonzero amount passes through unchanged.
		if (amount == 0) {
			if (_currentAmmoTypeGiven.Equals("BULLET")) {
				amount = bulletToGive;
			}else if (_currentAmmoTypeGiven.Equals("BOMB")){
				amount = bombToGive;
			}
		}
		return amount;
	}

	public string getAmmoType()
	{
		_currentAmmoTypeGiven = _storeMGR.getAmmoType(_currentAmmoNameGiven);
		return _currentAmmoTypeGiven;
	}

	public void AddAmmoUp(string ammoName, int count, string type)
	{
		bool isUpdated = _storeMGR.AddAmmo(ammoName, count, type);
		if (isUpdated)
		{
			Debug.Log("Successfully added " + ammoName);
		}
	}
}
