/*
 * Every frame, moves its rigidbody left at 5 units per second while the Player object is moving
 * right, and zeroes horizontal velocity otherwise, keeping vertical velocity so gravity still
 * acts.
 */
using UnityEngine;

public class ObjectMover : MonoBehaviour {

	private StaticUIManager _uiManager;
	private Rigidbody2D	_rigidBody;
	private Player _player;
	private float SPEED = 5.0f;

	// Use this for initialization
	void Start () {
		_uiManager = GameObject.Find("StaticUIManager").GetComponent<StaticUIManager>();
		_rigidBody = GetComponent<Rigidbody2D>();
		_player = GameObject.Find("Player").GetComponent<Player>();
	}

	private void move()
	{
		if ( _player.isMovingRight()) {
			_rigidBody.velocity = new Vector2((SPEED *-1.0f), _rigidBody.velocity.y);
		}else{
			_rigidBody.velocity = new Vector2(0.0f, _rigidBody.velocity.y);
		}
	}
	
	// Update is called once per frame
	void Update () {
		move();
	}
}
