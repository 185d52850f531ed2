/*
 * Stores the integer health amount that a pickup grants to the player.
 */
using UnityEngine;

public class AddOn : MonoBehaviour {

	public int addOn = 1;

	public int CurrentAddOn
	{
		get
		{
				return addOn;
		}
		
		set
		{
			if(value != addOn)
			{
				addOn = value;
			}
		}
	}

}
