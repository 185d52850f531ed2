/*
 * Turns movement flags into Movement commands each frame, handles contact with enemies, enemy
 * bullets, pickups and ground, and runs punch mode. Public methods set the flags, and Update reads
 * them and calls Movement.move with a command string. EnemyManager offers punch mode through
 * enablePunchMode after enough kills, and disablePunchModeAnimation ends it and resets that
 * manager's kill counter. Start looks up scene objects by name, so they must exist by then.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	//player components
	private Rigidbody2D _rigidBody;
	private Animator _animator;	
	private Health _health;
	private Movement _mover;
	private EnemyManager _enemMGR;
	private AddOnManager _addOnMGR;
	private Bouncer _bounceMGR;
	private Gun _gun;
	private PowerUpsManager _powerUpMGR;
	private GameObject _buttonPunch;

	//Controller parameters
	private bool _movingRight;
	private bool _movingLeft;
	private bool _jump;
	/// <summary>
	/// Set by Ground contact, cleared on jumping or on leaving the ground; Update jumps only while
	/// it is true.
	/// </summary>
	public bool grounded = true;
	/// <summary>
	/// EnemyManager spawns only while this is true; MoveRight and MoveLeft set it, and only
	/// ResetMovement clears it.
	/// </summary>
	private bool _isMoving;
	/// <summary>
	/// While true, enemies and enemy bullets cost no health.
	/// </summary>
	private bool _isPunching;
	private bool _isFacingRight = true;
	/// <summary>
	/// True while the punch button is shown; it makes enablePunchMode and disablePunchMode ignore
	/// repeat calls.
	/// </summary>
	private bool _toPunch;

	//Sounds
	private AudioSource _audioSource;
	private AudioManager _audioManager;

	//Mission
	private MissionManager _missionManager;

	public GameObject _cayetano;

	// Use this for initialization
	void Start () {

		_missionManager = GameObject.Find("MissionManager").GetComponent<MissionManager>();
		_audioSource = GameObject.Find("AudioManager").GetComponent<AudioSource>();
		_audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
		_rigidBody = GetComponent<Rigidbody2D>();
		_animator = GetComponent<Animator>();
		_health = GetComponent<Health>();
		_mover = GetComponent<Movement>();
		_enemMGR = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
		_addOnMGR = GetComponent<AddOnManager>();
		_bounceMGR = GetComponent<Bouncer>();
		_gun = GameObject.Find("Gun").GetComponent<Gun>();
		_powerUpMGR = GameObject.Find("PowerUpsManager").GetComponent<PowerUpsManager>();
		_buttonPunch = GameObject.Find("ButtonPunch");

		if(_buttonPunch != null)
		{
			// Kept hidden until enablePunchMode shows it.
			_buttonPunch.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		if(null != _mover)
		{
			// Right wins when both flags are set, and only moving right scrolls the background.
			if (_movingRight)
			{
				BGScrollManager.instance.Scroll();

				_mover.move("MoveRight");				
				_isFacingRight = true;
			} 
			else if (_movingLeft)
			{
				_isFacingRight = false;
				_mover.move("MoveLeft");
			}
			else
			{
				_mover.move("Stop");	
			}

			// _jump stays set until SetJump(false) or ResetMovement, so while it is held, the
			// player jumps again on each landing that restores grounded.
			if(_jump && grounded)
			{
				grounded = false;
				_mover.move("Jump");
			}

			// While punching, reaching either movement bound stops the body, so the punch cannot
			// carry the player past maxRightMovement or maxLeftMovement.
			if(IsPunching)
			{
				//check maxRightMovement
				if(_mover.maxRightMovement <= gameObject.transform.position.x)
				{
					_rigidBody.velocity = Vector2.zero;
					_rigidBody.angularVelocity = 0;
				}
			}
			
			if(IsPunching)
			{
				//Check MaxLeftMovement
				if(_mover.maxLeftMovement >= gameObject.transform.position.x)
				{
					_rigidBody.velocity = Vector2.zero;
					_rigidBody.angularVelocity = 0;
				}
			}
		}
	}

	public bool getToPunch()
	{
		return _toPunch;
	}

	public void enablePunchModeAnimation()
	{		
		// Turns off collisions between layers 13 and 18 during the punch; disablePunchMode turns
		// them back on.
		Physics2D.IgnoreLayerCollision(13, 18, true);
		IsPunching = true;
		_animator.SetBool("Punch", true);//In Animator, "Punch" is the action of Punching. "IsPunching is the action of doing other stuff during Punching"
	}

	/// <summary>
	/// Ends punch mode completely: animation off, collisions restored, button hidden and punch
	/// kills reset.
	/// </summary>
	public void disablePunchModeAnimation()
	{
		Debug.Log("[+]disablePunchModeAnimation");
		_animator.SetBool("Punch", false); //In Animator, "Punch" is the action of Punching. "IsPunching is the action of doing other stuff during Punching"
		IsPunching = false;
		disablePunchMode();
		_enemMGR.resetNumberOfKillsForPunchMode();
		Debug.Log("[-]disablePunchModeAnimation");
	}

	public void enablePunchMode()
	{
		if(!_toPunch)
		{
			_buttonPunch.SetActive(true);
			_toPunch = true;
		}
	}

	public void disablePunchMode()
	{
		// Collisions are restored even when the button was already hidden.
		Physics2D.IgnoreLayerCollision(13, 18, false);
		Debug.Log("[+]disablePunchMode");
		if(_toPunch)
		{
			Debug.Log("Setting Punch Mode color to disabled...");
			_buttonPunch.SetActive(false);
			_toPunch = false;
		}
		Debug.Log("[-]disablePunchMode");
	}

	/// <summary>
	/// Does nothing while punching; otherwise it spawns the prefab one unit above the player, at x
	/// -33 heading right when facing right, or at x 33 heading left.
	/// </summary>
	public void showCayetano()
	{
		if(!_isPunching)
		{
			if(_cayetano != null)
			{
				PlayCayetanoSoundFX();

				Vector3 playerPos = gameObject.transform.position;
				Quaternion playerRotation = gameObject.transform.rotation;
				playerPos.y = playerPos.y+1;
				
				if(_isFacingRight)
				{
					GameObject cayetano;
					playerPos.x = -33;
					cayetano = Instantiate(_cayetano,playerPos,_cayetano.transform.rotation);
					cayetano.GetComponent<Cayetano>().setDirection("MoveRight");
				}
				else
				{
					GameObject cayetano;
					playerPos.x = 33;

					// Index 1 of GetComponentsInChildren is the first transform after the root. It
					// gets the same rotation, with y zeroed, and is shifted 8 units left and 1
					// unit back in z.
					playerRotation.y = 0;
					cayetano = Instantiate(_cayetano,playerPos,playerRotation);

					var transforms = cayetano.GetComponentsInChildren<Transform>();
					if(transforms != null)
					{

						Transform bullet = transforms [1];
						GameObject gBullet = bullet.gameObject;

						gBullet.transform.rotation = playerRotation;
						Vector3 b = gBullet.transform.position;
						b.x = b.x - 8;
						b.z = b.z - 1;
						gBullet.transform.position = b;
					}

					cayetano.GetComponent<Cayetano>().setDirection("MoveLeft");
				}
			}
		}
	}

	private void PlayCayetanoSoundFX()
	{
		// Integer Random.Range excludes Size, so the index runs from 0 to one less than
		// CayetanoAudios.Size.
		int sound = Random.Range(0,(int)AudioManager.CayetanoAudios.Size);
		AudioSource audioSource = GameObject.Find("CayetanoAudioSource").GetComponent<AudioSource>();

		// A new clip starts only when that source is silent, so rapid calls do not cut each other
		// off.
		if(!audioSource.isPlaying)
		{			
			_audioManager.PlayCayetanoSound(audioSource,sound);
		}
	}

	public bool isFacingRight()
	{
		return _isFacingRight;
	}

	public bool isMoving()
	{
		return _isMoving;
	}
	
	public bool IsPunching
	{
		get { return _isPunching; }
		set { _isPunching = value; }
	}
	
	public bool isMovingRight()
	{
		return _movingRight;
	}
	
	public bool isMovingLeft()
	{
		return _movingLeft;
	}

	public void MoveRight()
	{
		_movingRight = true;
		_isMoving = true;
	}
	
	public void MoveLeft()
	{
		_movingLeft = true;
		_isMoving = true;
	}
	
	public void Jump()
	{
		// Plays the sound and sets the flag only when grounded; Update performs the jump itself.
		if(grounded)
		{
			_audioManager.PlaySound(_audioSource,(int)AudioManager.Audios.Jump);//play sound here
			_jump = true;
		}
	}
	
	public void ResetMovement()
	{
		_movingLeft = false;
		_movingRight = false;
		_jump = false;
		_isMoving = false;
	}

	/// <summary>
	/// Unlike MoveLeft, this leaves _isMoving unchanged.
	/// </summary>
	public void SetMoveLeft(bool b)
	{
		_movingLeft = b;
	}
	
	public void SetMoveRight(bool b)
	{
		_movingRight = b;
	}
	
	public void SetJump(bool b)
	{
		_jump = b;
	}
		
	void OnCollisionEnter2D(Collision2D enemyOrAddOnObject) 
	{
		string tag = enemyOrAddOnObject.gameObject.tag;
		
		if(string.IsNullOrEmpty(tag))
		{
			Debug.Log("EMPTY!!!");
		}
		else
		{
			processCollideObjects(tag, enemyOrAddOnObject);
		}
		
	}

	private void processCollideObjects(string tagName, Collision2D objectCollided)
	{
		switch(tagName)
		{
			// An enemy bullet is always deactivated; outside punch mode it also costs health, may
			// fail the mission, and triggers a flash and sound.
			case "EnemyBullet":
				if(!IsPunching)
				{
					_enemMGR.decreaseHealth(gameObject, objectCollided);
					// This is checked after the decrease, so the hit that empties health is the
					// one that fails the mission.
					if(_health.CurrentHealth <= 0)
					{
						_missionManager.missionIsFailed();
					}
					objectCollided.gameObject.SetActive(false);
					blinkFadeAnimation();
					_audioManager.PlaySound(_audioSource,(int)AudioManager.Audios.HitByCriminal);
				}
				else
				{
					objectCollided.gameObject.SetActive(false);
				}
			break;

			case "Enemy":
				processEnemy(objectCollided);
			break;

			case "AddOnLife":
				_addOnMGR.AddSomething(gameObject, objectCollided);
			break;

			case "Ground":
				grounded = true;
			break;
			// Registers the ammo, lets the gun switch to its type, shows the bomb button if it
			// switched to BOMB, then destroys the pickup.
			case "AmmoUp":
				AmmoUp bulletUp = objectCollided.gameObject.GetComponent<AmmoUp>();
			
				if(bulletUp != null)
				{
					_audioManager.PlaySound(_audioSource,(int)AudioManager.Audios.PowerUp);//play sound here
					_powerUpMGR.AddAmmoUp(bulletUp.AmmoName,bulletUp.Count,bulletUp.Type);
				}
				
				if(_gun != null)
				{
					bool switchGun = _gun.updateCurrentBulletOrBomb(bulletUp.Type);
					if(switchGun && "BOMB".Equals(bulletUp.Type))
					{
						_gun.showBombButton();
					}
				}

				Destroy(objectCollided.gameObject);
			break;
		}
	}

	private void blinkFadeAnimation()
	{
		Renderer r = gameObject.GetComponent<Renderer>();
		
		if(r != null)
		{
			// Tints the material red and partly transparent, and blinkShowAnimation restores
			// opaque white 0.15 seconds later.
			r.material.color = new Color(1F, 0.2F, 0.2F, 0.70F);
			Invoke("blinkShowAnimation",0.15F);
		}
	}

	private void blinkShowAnimation()
	{
		Renderer r = gameObject.GetComponent<Renderer>();
		
		if(r != null)
		{
			r.material.color = new Color(1F,1F,1F,1F);
		}
	}

	private void processEnemy(Collision2D objectCollided)
	{
		// Unlike an enemy bullet, a touching enemy stays in the scene; during a punch, nothing
		// happens.
		if(!IsPunching)
		{
			blinkFadeAnimation();
			_enemMGR.decreaseHealth(gameObject, objectCollided);
			if(_health.CurrentHealth <= 0)
			{
				_missionManager.missionIsFailed();
			}
		}
	}
	
	void OnCollisionExit2D(Collision2D coll)
	{
		string tag = coll.gameObject.tag;
		
		if(string.IsNullOrEmpty(tag))
		{
			Debug.Log("EMPTY!!!");
		}
		else
		{
			// Leaving any Ground object clears grounded, and OnCollisionStay2D sets it again on
			// the next step while another Ground contact remains.
			if(tag.Equals("Ground"))
			{
				grounded = false;
			}
		}
	}
	
	void OnCollisionStay2D(Collision2D coll)
	{
		string tag = coll.gameObject.tag;
		
		if(string.IsNullOrEmpty(tag))
		{
			Debug.Log("EMPTY!!!");
		}
		else
		{
			if(tag.Equals("Ground"))
			{
				grounded = true;
			}
		}
	}

}
