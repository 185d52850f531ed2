/*
 * Adds a collided pickup's AddOn amount to the player's Health and destroys the pickup, but only
 * when both components exist and the amount is positive.
 */
using UnityEngine;

public class AddOnManager : MonoBehaviour {

	public void AddSomething(GameObject PlayerObj, Collision2D AddOnCollided)
	{
		Health health = PlayerObj.GetComponent<Health>();
		AddOn addOn = AddOnCollided.gameObject.GetComponent<AddOn>();
		
		if(addOn != null && health != null)
		{
			int addedLife = addOn.CurrentAddOn;
			// A zero or negative amount leaves both the health and the pickup untouched.
			if(addedLife > 0)
			{
				health.IncreaseHealth(addedLife);
				DestroyObject(AddOnCollided.gameObject);
			}
		}
		else
		{
			Debug.LogError("There is NO Health or AddOn Component in the Object");
		}
		
	}

}
