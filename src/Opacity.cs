/*
 * Sets this object's material color to white at alpha 0.5 while the mouse is held on it, and back
 * to alpha 1 on release.
 */
using UnityEngine;

public class Opacity : MonoBehaviour {
	Renderer objectRenderer;

	public Opacity(){
	}

	// Use this for initialization
	void Start () {
		objectRenderer = this.gameObject.GetComponent<Renderer>();
	}

	void OnMouseDown() {
		animateOpacity(true);
	}

	void OnMouseUp() {
		animateOpacity(false);
	}

	void animateOpacity(bool onMouseDown) {
		// Skips silently if Start found no Renderer on this object.
		if(objectRenderer != null){
			if (onMouseDown) {
				objectRenderer.material.color = new Color(1f, 1f, 1f, 0.5f);
			} else {
				objectRenderer.material.color = new Color(1f, 1f, 1f, 1.0f);
			}
		}
	}
}
