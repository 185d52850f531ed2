using UnityEngine;

public class Spin : MonoBehaviour {

	public float speed = 59f;

	// Update is called once per frame
	void Update () {
		// Rotates around the diagonal (1,1,1) axis at speed degrees per second, frame-rate
		// independent.
		transform.Rotate(Vector3.one, speed * Time.deltaTime);
	}
}
