/*
 * Moves an enemy projectile a fixed step each frame along its local right or left, as set once by
 * setDirectionOfBullet. It deactivates the projectile on touching a "Bomb" or "Bullet" object.
 * Unknown directions default to left.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {

	public float speed = 0.3f;
	private Vector3 movement;

	private string _direction;
	private bool _toRight;

	// Update is called once per frame
	void Update () {
		if (_toRight) {
			movement = Vector3.right * speed;
		} else {
			movement = Vector3.left * speed;
		}
		transform.Translate (movement);
	}

	public void setDirectionOfBullet(string direction){
		switch (direction) {
		case EnemyMovement.MOVE_LEFT:
			_toRight = false;
			break;
		case EnemyMovement.MOVE_RIGHT:
			_toRight = true;
			break;
		default:
			_toRight = false;
			break;
		}
	}

	//deactivate when hit by a bomb or a bullet.
	void OnCollisionEnter2D(Collision2D collisionObj){
		string tagName = collisionObj.gameObject.tag;
		if (tagName.Equals ("Bomb") 
			|| tagName.Equals("Bullet")){
			gameObject.SetActive (false);
		}
	}
}
