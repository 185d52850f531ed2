/*
 * Sets the Rigidbody2D's horizontal velocity to +SPEED or -SPEED for the two direction strings,
 * keeping the vertical velocity so falling still applies. Other strings, or a missing body, leave
 * the velocity unchanged.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {
	public const string MOVE_RIGHT = "MoveRight";
	public const string MOVE_LEFT = "MoveLeft";

	public string defaultAnimation = "Run";
	public int SPEED = 5;

	private Rigidbody2D _rigidBody;

	// Use this for initialization
	void Start () {
		_rigidBody = GetComponent<Rigidbody2D> ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void move(string direction){
		if (_rigidBody != null) {
			switch (direction) {
			case MOVE_RIGHT:
				_rigidBody.velocity = new Vector2 (SPEED, _rigidBody.velocity.y);
				break;
			
			case MOVE_LEFT:
				_rigidBody.velocity = new Vector2 (SPEED * -1, _rigidBody.velocity.y);
				break;
			
			default:
				break;
			}
		}
	}
}
