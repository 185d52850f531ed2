/*
 * Destroys any object tagged Bullet that collides with this object, logging it first.
 */
using UnityEngine;

public class BulletDestroyer : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D collisionObj )
	{	
		string tag = collisionObj.gameObject.tag;

		if(tag.Equals("Bullet"))
		{
			Debug.Log("Bullet Destoryed: " + tag);
			Destroy(collisionObj.gameObject);
		}
	}

}
