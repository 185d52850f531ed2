/*
 * Destroys its own GameObject delay seconds after startDestroying is called; a zero delay is
 * logged but still scheduled.
 */
using UnityEngine;

public class DestroyMeLater : MonoBehaviour {

	public float delay = 0;

	public void startDestroying()
	{
		if(delay.Equals(0.0f))
		{
			Debug.LogError("Set the Delay Please!");			
		}

		Invoke("destroyAfterTheDelay",delay);
	}

	private void destroyAfterTheDelay()
	{
		Destroy(gameObject);
	}
}
