/*
 * Destroys objects leaving this trigger when their tag contains Building or equals BackUp, and
 * lets all others pass.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

	void OnTriggerExit2D(Collider2D collide)
	{
		string tag = collide.gameObject.tag;
		
		if(tag.Contains("Building"))
		{		
			Debug.Log("Destroyed: " + tag);
			Destroy(collide.gameObject);	
		}
		else if(tag.Equals("BackUp"))
		{
			Destroy(collide.gameObject);
		}
	}

}
