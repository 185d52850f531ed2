/*
 * Drives one enemy or boss. EnemyMovement moves it each physics step. Bullets, bombs, punches and
 * "BackUp" helpers lower its Health, and kills or a boss defeat are reported to EnemyManager. An
 * object whose name contains "Boss" shows its life in its Name text. It walks from one end zone to
 * the centre, backs off to that end, then teleports to the other end and repeats. Other enemies
 * walk toward x = 0 from their spawn side and show health as a bar.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	private Health _health;
	private Damage _damage;

	//HealthBar
	private Transform _healthBar;

	//Enemy Manager
	private GameObject _enemyMGRObject;
	private EnemyManager _enemyMGR;
	private EnemyMovement _movement;

	//AudioManager
	private AudioManager _audioManager;
	private AudioSource _audioSource;

	//Enemy Shoot for Boss
	private EnemyShoot _enemyShoot;

	//Enemy Name
	private GameObject _enemyName;
	private TextMesh _name;

	//Animator
	private Animator _animator;

	private string _defaultName;

	private bool _isEnemyBoss;

	//This is currently for Orange only
	private const string LEFT_POS = "LEFT";
	private const string RIGHT_POS = "RIGHT";
	private string _direction;
	private float _maxRightPos = 41f; 
	private float _maxLeftPos = -40f; 
	private int _isMoveBackward; //Run Backward
	private float _FaceRight;
	private bool R_leftToRight; //Teleport
	private bool R_rightToLeft; //Teleport
	private bool L_leftToRight; //Teleport
	private bool L_rightToLeft; //Teleport

	// Use this for initialization
	void Start () {
		//determine direction of the enemy when it spawns.
		float spawnX = gameObject.transform.position.x;
		// _isEnemyBoss is still false at this point, so even a boss gets the plain
		// left-or-right-of-zero direction here.
		_direction = getDirection (spawnX);

		Transform[] childTransform = GetComponentsInChildren<Transform> (true);
		// Index 0 is this object itself, so index 1 is the first child in hierarchy order, which
		// is taken as the health bar. Inactive children are counted too.
		_healthBar = childTransform[1];

		//IMPORTANT: We are getting the Boss or Enemy's component
		_damage = GetComponent<Damage> ();
		_health = GetComponent<Health> ();

		_enemyMGRObject = GameObject.Find("EnemyManager");
		_enemyMGR = _enemyMGRObject.GetComponent<EnemyManager> ();
		_enemyShoot = GetComponent<EnemyShoot> ();
		_movement = GetComponent<EnemyMovement> ();
		_audioSource = GameObject.Find ("AudioManager").GetComponent<AudioSource>();
		_audioManager = GameObject.Find ("AudioManager").GetComponent<AudioManager> ();
		_animator = GetComponent<Animator> ();
		// The parameter hash is cached so that each SetBool avoids a string lookup.
		_isMoveBackward = Animator.StringToHash ("isMoveBackward");

		//We determine if this gameObject (Enemy) is Boss or not.
		_isEnemyBoss = gameObject.name.Contains("Boss") ? true: false;

		updateBossName ();
	}

	private void updateBossName(){
		if (_isEnemyBoss) {
			// Expects a child named "Name" under this object. The base text is kept in
			// _defaultName so that each update rebuilds the "(Life: n)" suffix instead of
			// appending to it.
			_enemyName = GameObject.Find (gameObject.name + "/Name");
			_name = _enemyName.GetComponent<TextMesh> ();
			_defaultName = _name.text;
			_name.text = _defaultName + " (Life: " + _health.CurrentHealth + ")";
		}
	}

	// Update is called once per frame
	void FixedUpdate () {
		if (_movement != null) {
			if (!_isEnemyBoss) {
				// A normal enemy keeps the direction chosen at Start. A boss recomputes its
				// direction each step from its current x.
				_movement.move (_direction);
			} else {
				float spawnX = gameObject.transform.position.x;
				_movement.move (getDirection (spawnX));
			}
		}
	}

	string getDirection(float posX){
		if (!_isEnemyBoss) {
			// Spawning left of 0 walks right, and spawning right of 0 walks left. At exactly 0 the
			// direction stays null, and EnemyMovement.move ignores it.
			if (posX < 0) {
				_direction = EnemyMovement.MOVE_RIGHT;
			} else if (posX > 0) {
				_direction = EnemyMovement.MOVE_LEFT;
			}
		} else {//Boss is going to teleport.
			// Right end zone. Arriving from the right first sets R_rightToLeft; arriving back
			// after the centre also has R_leftToRight set, so both flags trigger a teleport to x =
			// -35 and the flags reset.
			if (posX >= 40 && posX <= _maxRightPos) {
				//Proceed to left && Set Native positions
				if (R_rightToLeft && R_leftToRight) {
					//teleport to the left.
					teleport (LEFT_POS);
					R_rightToLeft = false;
					R_leftToRight = false;
				} else {
					_animator.SetBool(_isMoveBackward, false);
					_direction = EnemyMovement.MOVE_LEFT;
					R_rightToLeft = true;
				}

			} else if(posX >= 0 && posX <= 2) {

				//Proceed to right
				_animator.SetBool(_isMoveBackward, true);
				_direction = EnemyMovement.MOVE_RIGHT;
				R_leftToRight = true;
			} else {
				// Left end zone, open at -40. The teleport to x = 41 happens only after both L
				// flags have been set on an earlier visit and a trip to [-2, 0).
				if (posX > _maxLeftPos && posX <= -35) {
					//Proceed to right && Set Native positions
					if (L_leftToRight && L_rightToLeft) {
						//teleport to the right.
						teleport (RIGHT_POS);
						L_rightToLeft = false;
						L_leftToRight = false;
					} else {
						_direction = EnemyMovement.MOVE_RIGHT;
						_animator.SetBool(_isMoveBackward, false);
						L_leftToRight = true;
					}

				} else if(posX <= 0 && posX >= -2) {

					//Proceed to left
					_direction = EnemyMovement.MOVE_LEFT;
					_animator.SetBool(_isMoveBackward, true);
					L_rightToLeft = true;
				
				}
			} //End of Else branch
		} //End of Else branch where instance is Boss..
		return _direction;
	}

	private void teleport(string position){
		if (_isEnemyBoss) {
			Vector3 v3 = gameObject.transform.position;
			Quaternion q3 = gameObject.transform.rotation;

			switch (position) {
			case LEFT_POS:
				v3.x = -35f;
				q3.y = 180f;
				flipTheName ();
				break;
			case RIGHT_POS:
				v3.x = 41f;
				q3.y = 0f;
				flipTheName ();
				break;
			}
			gameObject.transform.position = v3;
			gameObject.transform.rotation = q3;
		}
	}

	private void flipTheName(){
		Transform[] transforms = GetComponentsInChildren<Transform> ();
		if (transforms != null) {
			// Only the first child is checked. If it is named "Name", it is turned to 180 degrees
			// about Y.
			Transform transform = transforms [1];
			if (transform.name == "Name") {
				//This code block only apply to Orange as of now.
				transform.transform.eulerAngles = new Vector2 (0, 180);
			}
		}
	}

	public string getDirection(){
		return _direction;
	}

	void OnCollisionEnter2D(Collision2D objectCollided){
		string tagName = objectCollided.gameObject.tag;
		GameObject obj = objectCollided.gameObject;
		switch (tagName) {
		case "BackUp":
			cayetanoPower (objectCollided.gameObject);
			break;

		case "Bullet":
			processBullet (obj);
			break;
		case "Player":
			Player player = obj.GetComponent<Player>();
			Damage damage = player.GetComponent<Damage> ();
			// A punch kills a normal enemy outright. A boss instead loses 5 times the player's
			// CurrentDamage, so damage 2 takes 10 life.
			if (player != null) {
				if (player.IsPunching) {
					_audioManager.PlaySound (_audioSource, (int)AudioManager.Audios.HitByCriminal);
					_audioManager.PlaySound (_audioSource, (int)AudioManager.Audios.Punch);
					if (!_isEnemyBoss) {
						_enemyMGR.updateNumberOfKills (true);
						Destroy (gameObject);
					} else {
						//deduct health
						Physics2D.IgnoreLayerCollision (13, 18, false);
						blinkFadeAnimation (true);
						_health.DecreaseHealth (damage.CurrentDamage * 5);
						updateHealthBar (_health.CurrentHealth);
					}
				}
			}
			break;
		}
	}

	void OnCollisionExit2D(Collision2D objectCollided){
		//Note: Boss should be able to avoid the punch
		string tagName = objectCollided.gameObject.tag;
		GameObject obj = objectCollided.gameObject;
		switch (tagName) {
		case "Player":
			Player player = obj.GetComponent<Player>();
			Damage damage = player.GetComponent<Damage> ();
			if (_isEnemyBoss && player.IsPunching) {
			}
			break;
		}
	}

	/// <summary>
	/// Bombs are handled on contact-stay, so a bomb already touching can still hit once it starts
	/// exploding. The damage then repeats on every physics step while the contact and the explosion
	/// last.
	/// </summary>
	void OnCollisionStay2D(Collision2D objectCollided){
		string tagName = objectCollided.gameObject.tag;
		GameObject obj = objectCollided.gameObject;
		switch (tagName) {
		case "Bomb":
			processBomb (obj);
			break;
		}
	}

	/// <summary>
	/// Reached both from a collision and from a trigger with a "BackUp" object.
	/// </summary>
	private void cayetanoPower(GameObject obj){
		Cayetano cayetano = obj.GetComponent<Cayetano>();
		Damage damage = cayetano.GetComponent<Damage> ();
		_audioManager.PlaySound (_audioSource, (int)AudioManager.Audios.HitByCriminal);
		_audioManager.PlaySound (_audioSource, (int)AudioManager.Audios.Punch);
		if (!_isEnemyBoss) {
			_enemyMGR.updateNumberOfKills (true);
			Destroy (gameObject);
		} else {
			//deduct health
			blinkFadeAnimation (true);
			_health.DecreaseHealth (damage.CurrentDamage);
			updateHealthBar (_health.CurrentHealth);
		}
	}

	void OnTriggerEnter2D(Collider2D collide){
		if(collide.gameObject.tag.Equals("BackUp")){
			cayetanoPower (collide.gameObject);
 		}
	}

	private void processBomb(GameObject bombObj){
		Bomb bomb = bombObj.GetComponent<Bomb>();
		Damage damage = bombObj.GetComponent<Damage> ();
		if (bomb != null && damage != null) {
			if (bomb.isBombExploding ()) {
				//Instant Kill
				if (damage.CurrentDamage >= _health.CurrentHealth) {
					_enemyMGR.updateNumberOfKills (false);
					_audioManager.PlaySound (_audioSource, (int)AudioManager.Audios.EnemyHitByFruit);
					if (!_isEnemyBoss) {
						Destroy (gameObject);
					} else {
						_enemyMGR.callMissionAccomplished ();
					}
				} else {
					blinkFadeAnimation (true);
					_health.DecreaseHealth (damage.CurrentDamage);
					updateHealthBar (_health.CurrentHealth);
				}
			} else {
				//Skip it!
				Debug.Log ("Bomb is not exploding yet..");
			}
		} else {
			Debug.LogError ("Bomb does not have a damage!");
		}
	}

	private void processBullet(GameObject bulletObj){
		Damage damage = bulletObj.GetComponent<Damage> ();
		if (damage != null) {
			// Same lethal rule as for bombs. Shooting is also cancelled so that no further Shoot
			// calls run.
			if (damage.CurrentDamage >= _health.CurrentHealth) {
				_enemyMGR.updateNumberOfKills (false);
				_audioManager.PlaySound (_audioSource, (int)AudioManager.Audios.EnemyHitByFruit);
				if (_enemyShoot != null) {
					_enemyShoot.cancelInvoke ();
				}
				if (!_isEnemyBoss) {
					Destroy (gameObject);
				} else {
					_enemyMGR.callMissionAccomplished ();
				}
			} else {
				blinkFadeAnimation (false);
				_health.DecreaseHealth (damage.CurrentDamage);
				updateHealthBar (_health.CurrentHealth);

				// Each non-lethal bullet hit on a boss counts toward enabling the punch.
				if (_isEnemyBoss) {
					//Update the enemy kills when the booss is hit by bullet.
					_enemyMGR.NumberOfEnemyKillsForPunch++;
					_enemyMGR.ifPunchShouldBeEnabled ();
				}
			}
			// The bullet is deactivated rather than destroyed, whether or not the hit was lethal.
			bulletObj.SetActive (false);
		} else {
			Debug.LogError ("Bullet does not have a damage!");
		}
	}

	private void blinkFadeAnimation(bool isBomb){
		Renderer renderer = gameObject.GetComponent<Renderer> ();
		if (renderer != null) {
			// Tints the enemy red. blinkShowAnimation restores white after 1.0 s when true is
			// passed (bombs, punches and helpers) and after 0.3 s for bullets.
			renderer.material.color = new Color (1.0f, 0.2f, 0.2f, 0.8f);
			if (isBomb) {
				Invoke ("blinkShowAnimation", 1.0f);
			} else {
				Invoke ("blinkShowAnimation", 0.3f);
			}
		}
	}

	private void blinkShowAnimation(){
		Renderer renderer = gameObject.GetComponent<Renderer> ();
		if (renderer != null) {
			renderer.material.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		}
	}

	private void updateHealthBar(int health){
		// Boss status is checked again by name. A boss updates its life text, and other enemies
		// update the bar.
		if (gameObject.name.Contains ("Boss")) {
			if (_enemyName != null && _name != null) {
				_name.text = _defaultName + " (Life: " + _health.CurrentHealth + ")";
			}
			Debug.Log ("Hit by Rody!");
		} else {
			// The colour goes from red at 0 health to green at 10; the bar's width is health × 0.1,
			// whatever it was before the hit.
			_healthBar.gameObject.GetComponentInChildren<Renderer>().material.color = Color.Lerp(Color.green, Color.red, 1-(health) * .1f);
			_healthBar.transform.localScale = new Vector3 ((health/2f) * .20f, _healthBar.localScale.y, _healthBar.localScale.z);
		}
	}

}
