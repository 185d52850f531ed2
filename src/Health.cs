/*
 * Holds a hit-point count that other code raises or lowers by positive amounts. Non-positive
 * amounts are rejected with an error log. Increases stop once health reaches MAX_LIFE_ALLOWED, and
 * decreases stop once it reaches 0.
 */
using UnityEngine;

public class Health : MonoBehaviour {
	public int health = 3;
	public int MAX_LIFE_ALLOWED = 10;

	public int CurrentHealth
	{
		get { return health;}
		set
		{
			if (value != health)
				health = value;
		}
	}

	public void IncreaseHealth(int value)
	{
		if (value > 0) {
			if (health < MAX_LIFE_ALLOWED){
				health += value;
			}else{
				Debug.Log("Exceeded the maximum number of allowed lives...");
			}
		}else{
			Debug.LogError("Health is < 0 !!!");
		}
	}

	public void DecreaseHealth(int damage)
	{
		if (damage > 0) {
			if (health > 0) {
				health -= damage;
			}else{
				Debug.Log("Be dead already!");
			}
		}else
		{
			Debug.LogError("Health is < 0 !!!");
		}
	}

}
