/*
 * Applies a one-shot impulse to a GameObject's Rigidbody2D, sideways in the requested direction,
 * with an upward part that depends on the object's tag. StartForce checks the body and direction,
 * getForceValue builds the vector, and randomizeForceValue supplies a random vertical part for
 * bullets.
 */
using UnityEngine;

public class Bouncer : MonoBehaviour {

	public Bouncer()
	{

	}
	
	public const string BOUNCE_LEFT = "LEFT";
	public const string BOUNCE_RIGHT = "RIGHT";

	public string DIRECTION = "LEFT";

	public float forceValue;

	public void StartForce(GameObject OwnerObject, string direction)
	{
		Debug.Log("Start Force: " + OwnerObject.gameObject.name);

		Vector2 force = Vector2.zero;

		Rigidbody2D rigidBody = OwnerObject.gameObject.GetComponent<Rigidbody2D>();
		if(rigidBody != null)
		{
			// Any direction other than the two constants leaves force at zero, so the impulse
			// below has no effect.
			switch(direction)
			{
				case BOUNCE_LEFT:
					Debug.Log("Bounce LEFT!");
					force = getForceValue(BOUNCE_LEFT, OwnerObject, force);
				break;

				case BOUNCE_RIGHT:
					Debug.Log("Bounce RIGHT!");
					force = getForceValue(BOUNCE_RIGHT, OwnerObject, force);
				break;
			}

			rigidBody.AddForce(force,ForceMode2D.Impulse);
		}
		else
		{
			Debug.LogError("No RigidBody at the Owner Object");
		}
	}

	/// <summary>
	/// The force is forceValue across in the given direction, whatever the owner's position.
	/// </summary>
	private Vector2 getForceValue(string direction, GameObject OwnerObject, Vector2 force)
	{
		string tag = OwnerObject.gameObject.tag;
		
		// An empty tag returns the incoming force unchanged.
		if(!string.IsNullOrEmpty(tag))
		{
			switch(tag)
			{
				case "Bullet":
					if(BOUNCE_RIGHT.Equals(direction))
					{
						force = new Vector2(forceValue, randomizeForceValue(forceValue) );
					}
					else
					{
						force = new Vector2(-1*(forceValue), randomizeForceValue(forceValue) );
					}
				break;

				default:
					// Objects with other tags get equal horizontal and vertical magnitudes.
					if(BOUNCE_RIGHT.Equals(direction))
					{
						force = new Vector2(forceValue, 1*(forceValue) );
					}
					else
					{
						force = new Vector2(-1*(forceValue), 1*(forceValue) );
					}
				break;
			}
		}

		return force;
	}

	private float randomizeForceValue(float forceValue)
	{
		// Dividing by a value from 3 to 5 gives a third to a fifth of forceValue, so a forceValue
		// of 10 yields between 2 and about 3.33.
		float calcForceY = forceValue / Random.Range(3.0F,5.0F);
		return calcForceY;
	}

}
