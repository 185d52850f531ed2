/*
 * Each frame, this sets the Rigidbody2D's horizontal velocity to SPEED in the stored direction,
 * keeping its vertical velocity, and it deactivates any trigger contact whose name contains
 * soybeanForEnemy.
 */
using UnityEngine;

public class Cayetano : MonoBehaviour {
	public const string MOVE_RIGHT = "MoveRight";
	public const string MOVE_LEFT = "MoveLeft";
	private Rigidbody2D _rigidBody;
	public string DIRECTION;
	public int SPEED = 5;

	void OnTriggerEnter2D(Collider2D collide){
		var name = collide.gameObject.name;
		print ("Collided with " + name);
		if (name.Contains ("soybeanForEnemy")) {
			collide.gameObject.SetActive (false);
		}

	}

	void Start () {
		_rigidBody = GetComponent<Rigidbody2D>();
	}

	void Update () {
		move (DIRECTION);
	}

	public void setDirection(string direction){
		DIRECTION = direction;
	}

	public void move(string direction) {
		// This is skipped until Start has cached the body, or when no body is attached.
		if (_rigidBody != null) {
			// Any other direction, null included, leaves the velocity unchanged.
			switch (direction) {
			case MOVE_RIGHT:
				_rigidBody.velocity = new Vector2 (SPEED, _rigidBody.velocity.y);
				break;
			case MOVE_LEFT:
				_rigidBody.velocity = new Vector2 (SPEED*-1, _rigidBody.velocity.y);
				break;
			}
		}

	}


}
