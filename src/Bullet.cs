/*
 * Launches its own GameObject by passing it and a direction to the Bouncer component cached in
 * Awake.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public string name;
	private Bouncer _bouncer;

	void Awake()
	{
		_bouncer = GetComponent<Bouncer>();
	}

	public void startFire(string direction)
	{
		// Without a Bouncer, the bullet is only logged and does not move.
		if(_bouncer != null)
		{
			_bouncer.StartForce(gameObject, direction);
		}
		else
		{
			Debug.Log("No Bouncer Component.");
		}

	}

	void OnCollisionEnter2D(Collision2D collisionObj) 
	{
		string tag = collisionObj.gameObject.tag;
	}

}
