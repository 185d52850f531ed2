/*
 * Tracks the currently equipped bullet and bomb prefabs with their remaining counts, and keeps the
 * HUD counter text and icon sprite in step with them. Start must find StoreManager and the
 * BulletDisplay and BombDisplay children by name, and every later call relies on those references.
 * The store remains the authority on counts: updateCurrentAmmoCount only changes the local count
 * if the store accepts the update. updateExtraBulletOrBomb swaps in the next ammo the store
 * reports as available, and enableDefaultBullet falls back to the default bullet, which is shown
 * as unlimited.
 */
using UnityEngine;
using System;

public class AmmoManager : MonoBehaviour {

	private GameObject _defaultBullet;
	private GameObject _currentBullet;
	private GameObject _currentBomb;

	private SpriteRenderer _bulletImageDisplay;
	private SpriteRenderer _bombImageDisplay;
	private TextMesh _bulletCountDisplay;
	private TextMesh _bombCountDisplay;
	/// <summary>
	/// Counts for the equipped bullet and bomb; the default bullet keeps a bullet count of 0
	/// because its display reads unlimited instead.
	/// </summary>
	private int _currentBulletCount;
	private int _currentBombCount;

	private StoreManager _storeMGR;



	void Start () {

		// Each GameObject.Find here returns null if the named object is absent, and the
		// GetComponent call on it then throws.
		_storeMGR = GameObject.Find ("StoreManager").GetComponent<StoreManager>();

		_defaultBullet = _storeMGR.getDefaultBulletPrefab();
		_currentBullet = _defaultBullet;

		_bulletCountDisplay = GameObject.Find("BulletDisplay/Counter").GetComponent<TextMesh>();
		_bombCountDisplay = GameObject.Find("BombDisplay/Counter").GetComponent<TextMesh>();
		_bulletImageDisplay = GameObject.Find("BulletDisplay/Image").GetComponent<SpriteRenderer>();
		_bombImageDisplay = GameObject.Find("BombDisplay/Image").GetComponent<SpriteRenderer>();


		updateAmmoCountDisplay (_defaultBullet.name, AmmoModel.TYPE_BULLET);
		updateAmmoImageDisplay (AmmoModel.TYPE_BULLET);
	}

	/// <summary>
	/// An empty or null name leaves the text unchanged. For bullets, a name equal to the default
	/// bullet's name shows "x unlimited"; any other shows the stored count, such as "x 12". Bombs
	/// always show the count.
	/// </summary>
	private void updateAmmoCountDisplay(string ammoName, string ammoType){
		if (!string.IsNullOrEmpty (ammoName)) {

			switch(ammoType){
			case AmmoModel.TYPE_BOMB:
				_bombCountDisplay.text = "x " + _currentBombCount;
				break; 
			case AmmoModel.TYPE_BULLET : 
				string defaultBulletName = _defaultBullet.name;
				if(defaultBulletName.Equals(ammoName)){
					_bulletCountDisplay.text = "x unlimited";
				}else{
					_bulletCountDisplay.text = "x " + _currentBulletCount;
				}
				break;
			}

		}
	}

	private void updateAmmoImageDisplay(string ammoType){
		Debug.Log ("[+]updateAmmoImageDisplay");
		string ammoName = getCurrentAmmoName (ammoType);

		foreach (Sprite sprite in _storeMGR.getLoadedSprites()) {
			// The first loaded sprite whose name equals the ammo name or appears inside it wins,
			// so the order of the store's sprite list decides ties; if nothing matches, the old
			// icon stays.
			if(sprite.name.Equals(ammoName) || ammoName.Contains(sprite.name)){
				switch(ammoType){
				case AmmoModel.TYPE_BOMB: _bombImageDisplay.sprite = sprite; break;
				case AmmoModel.TYPE_BULLET: _bulletImageDisplay.sprite = sprite; break;
				}
				break;
			}
		}


		Debug.Log ("[-]updateAmmoImageDisplay");
	}
	
	/// <summary>
	/// Returns the GameObject name through the Bullet or Bomb component, or an empty string if that
	/// component is missing. The bomb case requires a bomb to have been set first.
	/// </summary>
	private string getCurrentAmmoName(string ammoType){

		string currentBulletName = string.Empty;
		switch (ammoType) {
		case AmmoModel.TYPE_BOMB:
			Bomb bombScript = _currentBomb.GetComponent<Bomb>();
			currentBulletName = bombScript != null ? bombScript.name : string.Empty;

			if(bombScript != null){
				currentBulletName = bombScript.name;
			}

			break;

		case AmmoModel.TYPE_BULLET:

			Bullet bulletScript = _currentBullet.GetComponent<Bullet>();
			currentBulletName = bulletScript != null ? bulletScript.name : string.Empty;

			if(bulletScript != null){
				currentBulletName = bulletScript.name;
			}

			break;
		}
		return currentBulletName;


	}

	//-------------------------------------------------------------------------------------

	public int getCurrentAmmoCount(string ammoType){
		// Any type other than the two constants yields 0.
		int count = 0;

		switch (ammoType) {
		case AmmoModel.TYPE_BOMB: 
			count = _currentBombCount;
			break;
		case AmmoModel.TYPE_BULLET: 
			count = _currentBulletCount;
			break;
		}

		return count;
	}

	//-------------------------------------------------------------------------------------

	public bool updateCurrentAmmoCount(string ammoName, int ammoCount, string ammoType){
		// The local count and the result follow the store: on failure the count is left alone and
		// false is returned, but the display is refreshed in both cases.
		bool result = false;

		if (_storeMGR.updateAmmoCount(ammoName, ammoCount, ammoType)) {
			switch (ammoType) {
			case AmmoModel.TYPE_BULLET :
				_currentBulletCount = ammoCount;
				break;

			case AmmoModel.TYPE_BOMB : 
				_currentBombCount = ammoCount;
				break;
			}


			result = true;
		} else {
			Debug.LogError("Bullet " + ammoName + " does not exists on the dictionary list...");
		}

		updateAmmoCountDisplay (ammoName, ammoType);

		return result;
	}

	//-------------------------------------------------------------------------------------

	public GameObject getCurrentAmmo(string ammoType){

		// No bomb is ever defaulted, so this returns null until one is set; a missing bullet falls
		// back to the default and that choice is kept.
		GameObject currentBullet = null;
		switch (ammoType) {
		case AmmoModel.TYPE_BOMB :

			if(_currentBomb != null){
				currentBullet = _currentBomb;
			}

			break;

		case AmmoModel.TYPE_BULLET :

			if(_currentBullet == null){
				if(_defaultBullet != null){
					_currentBullet = _defaultBullet;
					currentBullet = _currentBullet;
				}else{
					Debug.LogError("This should not be null...");
				}
			}else{
				currentBullet = _currentBullet;
			}
					
			break;
		}

		return currentBullet;
	}

	public GameObject getDefaultBullet(){
		return _defaultBullet;
	}

	//-------------------------------------------------------------------------------------

	public void setCurrentAmmo(GameObject selectedAmmo, string ammoType){
		Debug.Log ("[+]setCurrentAmmo");
		// Types other than the two constants are ignored; selectedAmmo must not be null because
		// its name is logged.
		switch (ammoType) {
		case AmmoModel.TYPE_BULLET :
			_currentBullet = selectedAmmo;
			Debug.Log("[ ]_currentBullet: " + selectedAmmo.name);
			break;

		case AmmoModel.TYPE_BOMB :
			_currentBomb = selectedAmmo;
			Debug.Log("[ ]_currentBomb: " + selectedAmmo.name);

			break;
		}

		Debug.Log ("[-]setCurrentAmmo ");
	}

	private void setCurrentAmmoCount(int count, string ammoType){
		Debug.Log ("[+]setCurrentBulletCount");
		switch (ammoType) {
		case AmmoModel.TYPE_BOMB :
			_currentBombCount = count;
			break;

		case AmmoModel.TYPE_BULLET :
			_currentBulletCount = count;
			break;
		}
		Debug.Log ("[-]setCurrentBulletCount");
	}

	//-------------------------------------------------------------------------------------

	public bool updateExtraBulletOrBomb(string ammoType){
		// Returns true only when the store offers ammo of this type that has a prefab; the prefab,
		// its count, the counter text and the icon are then switched in that order, because the
		// icon lookup reads the newly set prefab.
		bool result = false;

		AmmoModel bullet = _storeMGR.getAvailableBulletOrBomb (ammoType);

		if (bullet != null) {

			if(bullet.Prefab != null){
				setCurrentAmmo(bullet.Prefab, ammoType);
				setCurrentAmmoCount(bullet.Count, ammoType);
				updateAmmoCountDisplay (bullet.Name, ammoType);
				updateAmmoImageDisplay(ammoType);
				result = true;
			}

		} else {
			Debug.Log("No more extra bullets or bombs...");
		}

		return result;
	}

	/// <summary>
	/// The count is reset to 0, and the display shows unlimited because the name matches the
	/// default bullet.
	/// </summary>
	public void enableDefaultBullet(){
		setCurrentAmmo (_defaultBullet, AmmoModel.TYPE_BULLET);
		setCurrentAmmoCount (0, AmmoModel.TYPE_BULLET);
		updateAmmoCountDisplay (_defaultBullet.name, AmmoModel.TYPE_BULLET);
		updateAmmoImageDisplay (AmmoModel.TYPE_BULLET);
	}

	private GameObject getBulletFromTheList(string bulletName){
		GameObject bullet = null;

		bullet = _storeMGR.getAmmoFromThePrefabList (bulletName, AmmoModel.TYPE_BULLET);

		return bullet;
	}



}
