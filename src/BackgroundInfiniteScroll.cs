/*
 * Scrolls this renderer's texture sideways, with the offset growing in step with elapsed game
 * time.
 */
using UnityEngine;

public class BackgroundInfiniteScroll : MonoBehaviour {

	public float speed = 0.5F;

	void Update()
	{
		Vector2 offset = new Vector2(Time.time * speed, 0);
		gameObject.GetComponent<Renderer>().material.mainTextureOffset = offset;
	}

}
