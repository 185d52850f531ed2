/*
 * Holds the damage amount that EnemyManager subtracts from the player's Health on contact.
 */
using UnityEngine;

public class Damage : MonoBehaviour {

	public int damage = 1;
	
	public int CurrentDamage
	{
		get
		{
			return damage;
		}
		
		set
		{
			if(value != damage)
			{
				damage = value;
			}
		}
	}

	public void IncreaseDamage(int value)
	{
		// A zero or negative step only logs an error and leaves damage unchanged.
		if(value > 0)
		{
			damage = damage + value;
		}
		else
		{
			Debug.LogError("Damage is < 0 !!!");
		}
	}
	
	public void DecreaseDamage(int value)
	{
		if(value > 0)
		{
			damage = damage - value;
		}
		else
		{
			Debug.LogError("Damage is < 0 !!!");
		}
	}
}
