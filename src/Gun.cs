/*
 * Fires bullets and throws bombs for the player and keeps its own bullet and bomb counts in step
 * with an AmmoManager found by object name. The default bullet fires without limit. Special
 * bullets and every bomb cost one per use and write the new count back to AmmoManager. When a
 * count reaches 0, the gun asks AmmoManager for the next ammo of that kind, or falls back to the
 * default bullet. The bomb button is shown only while bombs remain. Start must run before any
 * firing call, since every method uses the references it looks up.
 */
using UnityEngine;

public class Gun : MonoBehaviour {

	/// <summary>
	/// _defaultBullet is what firing compares against to decide whether a shot costs ammo; the
	/// other two hold the prefabs the next bullet or bomb press will launch.
	/// </summary>
	private GameObject _currentBombToFire, _currentBulletToFire, _defaultBullet;
	/// <summary>
	/// Local copies of the counts, decremented once per shot and written back to AmmoManager, then
	/// re-read from it whenever the ammo kind changes.
	/// </summary>
	private int _currentBulletCount, _currentBombCount;
	private AmmoManager _ammoMGR;
	private Player _player;
	private Animator _animator;
	private AudioManager _audioManager;
	private AudioSource 	_audioSource;
	private GameObject _bombButton;

	// Use this for initialization
	void Start () {
		_audioManager 		= GameObject.Find("AudioManager").GetComponent<AudioManager>();
		_audioSource 		= GameObject.Find("AudioManager").GetComponent<AudioSource>();
		_player 			= GetComponentInParent<Player>();
		_bombButton 		= GameObject.Find("ButtonBomb");
		_animator 			= GetComponentInParent<Animator>();
		_ammoMGR 			= GameObject.Find("AmmoManager").GetComponent<AmmoManager>();
		_defaultBullet 		= _ammoMGR.getDefaultBullet();
		// Counts are read first, then both kinds are advanced through AmmoManager. If extra ammo
		// is available, its count replaces the initial one, so the button decision below uses the
		// final bomb count.
		initializeBulletAndBombCount();
		updateCurrentBulletOrBomb("BULLET");
		updateCurrentBulletOrBomb("BOMB");
		if (_currentBombCount > 0) {
			_bombButton.SetActive(true);
		}else{
			_bombButton.SetActive(false);
		}
	
	}

	public void showBombButton()
	{
		if (!_bombButton.activeInHierarchy) {
			_bombButton.SetActive(true);
		}
	}

	public void hideBombButton()
	{
		if (_bombButton.activeInHierarchy) {
			_bombButton.SetActive(false);
		}
	}

	private void initializeBulletAndBombCount()
	{
		// Without an AmmoManager the counts stay 0 and the bullet stays null, which leads to the
		// error log below.
		if (null != _ammoMGR) {
			_currentBulletToFire = _ammoMGR.getDefaultBullet();
			_currentBulletCount  = _ammoMGR.getCurrentAmmoCount("BULLET");
			_currentBombCount    = _ammoMGR.getCurrentAmmoCount("BOMB");
		}

		if (null == _currentBulletToFire) {
			Debug.LogError("There is no object to fire. Please set this...");
		}
	}

	public void startPunching()
	{
		// A punch needs both the player's permission and no punch already running; startFiring in
		// turn does nothing while a punch is in progress.
		bool canPunch = _player.getToPunch();
		if (canPunch && !_player.IsPunching) {
			
			_audioManager.PlaySound(_audioSource, (int)AudioManager.Audios.Punch);
			_player.enablePunchModeAnimation();
			
		}else{
			
			Debug.Log("Can't Punch as of the moment...");
		}
	}
	
	public void startFiring()
	{
		bool isPunching = _player.IsPunching;
		if (!isPunching) {

			if (_currentBulletToFire != null) {
				
				_audioManager.PlaySound(_audioSource, (int)AudioManager.Audios.FiresFruit);
				string bulletName = _currentBulletToFire.GetComponent<Bullet>().name;
				// Bullets come from the shared pool by prefab name, then take the gun's position
				// and rotation before being activated.
				GameObject thrownBullet = ObjectPoolerScript.current.GetPooledObject(bulletName);
				thrownBullet.transform.position = gameObject.transform.position;
				thrownBullet.transform.rotation = gameObject.transform.rotation;
				thrownBullet.SetActive(true);
				// The default bullet is fired without touching any count; only a special bullet
				// checks and spends its count.
				if ( _currentBulletToFire.Equals(_defaultBullet) ){
					fire(thrownBullet, true, "BULLET");
				}else{
					if (_currentBulletCount > 0) {
						fire(thrownBullet, false, "BULLET");
					}else{
						Debug.Log("Out of Bullets!!!");
					}
				}
			}else{
				Debug.LogError("No Object To Fire!");
			}
		}
	}

	private void fire(GameObject bulletThrown, bool isDefaultBullet, string ammoType)
	{
		Bullet bulletScript = bulletThrown.GetComponent<Bullet>();
		if (bulletScript != null) {

			bulletScript.startFire(getCurrentPlayersDirection());
		}else{
			Debug.Log("No Bullet Component...");
		}	

		// Only non-default bullets use ammo: a count of 1 becomes 0 here, which makes
		// checkAmmoCount switch to the next bullet type or back to the default.
		if ( !isDefaultBullet ) {
			updateAmmoCountAndUI(bulletScript.name, "BULLET");
			checkAmmoCount(ammoType);
		}
	}

	private void updateAmmoCountAndUI(string ammoName, string ammoType)
	{
		Debug.Log("[+]updateAmmoCountAndUI");
		bool isUpdated = false;
		Debug.Log("[ ]AmmoName: " + ammoName);
		switch(ammoType){
		case "BOMB":
			// The count is pre-decremented, so AmmoManager stores the value after this shot; 3
			// bombs become 2 before the call.
			isUpdated = _ammoMGR.updateCurrentAmmoCount(ammoName, --_currentBombCount, ammoType);
			Debug.Log("[ ]CurrentBombCount: " + _currentBombCount);
			break;
		case "BULLET":
			isUpdated = _ammoMGR.updateCurrentAmmoCount(ammoName, --_currentBulletCount, ammoType);
			Debug.Log("[ ]CurrentBulletCount: " + _currentBulletCount);
			break;
		}
		if (isUpdated) {
			Debug.Log("UPDATED");
		}else{
			Debug.Log("NOT UPDATED");
		}
		Debug.Log("[-]updateAmmoCountAndUI");
	}

	private void checkAmmoCount(string ammoType)
	{
		Debug.Log("[+]checkBulletCount");
		switch(ammoType)
		{
		case "BULLET":
			// Runs only when the last special bullet was just used; on success
			// updateCurrentBulletOrBomb has already refreshed the fields, and the re-read keeps
			// them consistent either way.
			if (_currentBulletCount == 0) {
				Debug.Log("Out of Bullets! Trying to update the current bullet..");
				if (updateCurrentBulletOrBomb(ammoType)) {
					
					_currentBulletCount = _ammoMGR.getCurrentAmmoCount(ammoType);
					_currentBulletToFire = _ammoMGR.getCurrentAmmo(ammoType);

				}else{
					
					Debug.Log("No more bullets. Enable default bullet.");
					// Fallback: AmmoManager switches to its default bullet and the gun re-reads
					// the count and prefab from it.
					_ammoMGR.enableDefaultBullet();
					_currentBulletCount = _ammoMGR.getCurrentAmmoCount(ammoType);
					_currentBulletToFire = _ammoMGR.getCurrentAmmo(ammoType);
				}
			}
			break;
		case "BOMB":
			if (_currentBombCount == 0) {
				Debug.Log("NO MORE BOMBS!!!");
				if (updateCurrentBulletOrBomb(ammoType)) {
					
					_currentBombCount = _ammoMGR.getCurrentAmmoCount(ammoType);
					_currentBombToFire = _ammoMGR.getCurrentAmmo(ammoType);
				}
				// The button stays only when another bomb type with bombs left was loaded.
				_bombButton.SetActive(_currentBombCount > 0);
				
			}else if(!_bombButton.activeInHierarchy){
				// Bombs remain, so the button is forced visible in case it had been hidden.
				_bombButton.SetActive(true);
			}
			break;
		}
		Debug.Log("[-]checkBulletCount");
	}



	public bool updateCurrentBulletOrBomb(string ammoType)
	{
		Debug.Log("[+]updateCurrentBulletOrBomb");
		// AmmoManager decides whether another extra ammo of this kind can be loaded; only then are
		// the gun's count and prefab refreshed, and the return value tells callers whether a
		// switch happened.
		bool isUpdated = _ammoMGR.updateExtraBulletOrBomb(ammoType);
		if (isUpdated) {
			switch(ammoType){
			case "BOMB":
				_currentBombCount  = _ammoMGR.getCurrentAmmoCount(ammoType);
				_currentBombToFire = _ammoMGR.getCurrentAmmo(ammoType);
				Debug.Log("[ ]_currentBombCount: " + _currentBombCount);
				Debug.Log("[ ]_currentBombToFire: " + _currentBombToFire.name);
				break;
			case "BULLET":
				_currentBulletCount  = _ammoMGR.getCurrentAmmoCount(ammoType);
				_currentBulletToFire = _ammoMGR.getCurrentAmmo(ammoType);
				Debug.Log("[ ]_currentBulletCount: " + _currentBulletCount);
				Debug.Log("[ ]_currentBulletToFire: " + _currentBulletToFire.name);
				break;
			}
			
		}else{
			Debug.Log("UNABLE TO UPDATE!!!");
		}
		
		Debug.Log("[-]updateCurrentBulletOrBomb");
		return isUpdated;
	}
	
	public void startBombing()
	{
		if (_currentBombToFire != null) {
			// Bombs are instantiated fresh rather than pooled; each throw costs one bomb and may
			// hide the button or switch the bomb type.
			if ( _currentBombCount > 0 ) {


				_audioManager.PlaySound(_audioSource, (int)AudioManager.Audios.ThrowBomb);
				GameObject bombThrown = Instantiate(_currentBombToFire, gameObject.transform.position, gameObject.transform.rotation);
				Bomb bombScript = bombThrown.GetComponent<Bomb>();
				string bombName = bombScript.name;
				if (bombScript != null && !string.IsNullOrEmpty(bombName)) {
					bombScript.startBombing(getCurrentPlayersDirection());
					updateAmmoCountAndUI(bombName, "BOMB");
					checkAmmoCount("BOMB");
				}else{
					Debug.Log("No Bomb Component...");
				}
			}else{
				Debug.Log("Unable to Throw Bombs...Bomb Count is 0...");
			}
		}
	}

	private string getCurrentPlayersDirection()
	{
		// Bullets and bombs receive the player's facing as the string RIGHT or LEFT.
		string direction = _player.isFacingRight() ? "RIGHT" :"LEFT";
		return direction;
	}
}
