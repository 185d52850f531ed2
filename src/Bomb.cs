using System.Collections.Generic;

using UnityEngine;

public class Bomb : MonoBehaviour {
	#region public class member variable
	public string name;
	#endregion

	// reference to animator component
	private Animator _animator;

	#region private class member variable
	// keep track of the state to prevent bomb from bouncing after exploding
	private string _isExploding = FUSE;
	// need bouncer class to launch projectile properly
	private Bouncer _bouncer;
	private string _direction;
	private AudioManager _audioManager;
	private AudioSource _audioSource;
    /// <summary>
    /// Static and recomputed in every Awake; the hash is the same for every bomb.
    /// </summary>
    private static int _explodeID;
	#endregion

	/// <summary>
	/// State compared in isBombExploding; any other string, such as FUSE, reads as not exploding.
	/// </summary>
	private const string EXPLODING = "EXPLODE";
    private const string FUSE = "FUSE";
    private const string EXPLODE = "explode";

	#region private class static member variable
	private static System.Collections.Generic.Dictionary<string, int> la;
	#endregion

	// Initialize reference to components on application start.
	void Awake () {
		// accessing the AudioSource Component from the AudioManager GameObject
		_audioSource = GameObject.Find ("AudioManager").GetComponent<AudioSource>();
		// Both lookups throw if no "AudioManager" object exists in the scene.
		_audioManager = GameObject.Find ("AudioManager").GetComponent<AudioManager>();
		_bouncer = GetComponent<Bouncer> ();
		_animator = GetComponent<Animator> ();
        _explodeID = Animator.StringToHash(Bomb.EXPLODE);
	}

	// OnCollisionEnter2D for specific tags of GameObjects
	void OnCollisionEnter2D(Collision2D objectCollided) {
		// Tags not listed leave the animator unchanged.
		string tag = objectCollided.gameObject.tag;
		GameObject collidedWith = objectCollided.gameObject;
		// set animation based on what the bomb collided with
		switch (tag)
		{
			case "Enemy": 
				Debug.Log ("Hit by Enemy: " + tag);
				_animator.SetBool (_explodeID, true);
				break;
			case "Ground":
				_animator.SetBool (_explodeID, true);
				break;
			case "Bullet":
				_animator.SetBool (_explodeID, true);
				// Deactivates the bullet rather than destroying it.
				collidedWith.SetActive (false);
				break;
		}
	}

	// Public Method for starting bouncing
	public void startBombing(string direction) {

		// Without a Bouncer the bomb is never launched; only a log is written.
		if (_bouncer != null) {
            _bouncer.StartForce(gameObject, direction);
		} else {
			Debug.Log ("No Bouncer Component.");
		}
	}

	// Public Method for checking the state of the bomb
	public bool isBombExploding() {
		bool result = false;
        if (_isExploding.Equals(Bomb.EXPLODING))
        {
            result = true;
		}
		return result;
	}

	// Public Method for setting the state of the bomb based of string input
	public void setIsExploding(string exploding) {
        Debug.Log("[setIsExploding] = "+ exploding);
		// The sound plays on every call, whatever string is passed.
		_isExploding = exploding;
		// PlaySound method in AudioManager is called
		_audioManager.PlaySound (_audioSource, (int)AudioManager.Audios.BombExplosion);
	}

	// Public Method for destroying bomb
	public void destroyBomb() {
		Destroy (gameObject);
	}
}
