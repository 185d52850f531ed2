/*
 * Scrolls the renderer's material texture sideways: each Scroll adds speed to a stored offset,
 * taking one off once it passes 1.
 */
using UnityEngine;

public class BackgroundScroller : MonoBehaviour {

	private float speed;
	private float pos;

	Renderer render;

	// Use this for initialization
	void Start () {

		render = gameObject.GetComponent <Renderer> ();

	}
	
	public void Scroll (float speed) {

		pos += speed;
		if (pos > 1.0f)
		{
			pos--;
		}

		render.material.mainTextureOffset = new Vector2 (pos, 0.0f);
		
	}
}
