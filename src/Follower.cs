/*
 * Each physics step, moves this camera smoothly so the object named Player, or else the inspector
 * target, drifts to the centre of the view.
 */
using UnityEngine;

public class Follower : MonoBehaviour {

	public float distance = 5.0F;

	public float dampTime;

	public Transform target;

	private Vector3 velocity = Vector3.zero;

	private Camera camera;

	private GameObject targetCharacter;

	private Vector3 pos3;

	void Start()
	{
		this.camera = this.GetComponent<Camera>();

		targetCharacter = GameObject.Find("Player");

		pos3 = this.transform.position;
	}

	void FixedUpdate()
	{
		if(targetCharacter != null)
		{
			target = targetCharacter.transform;
		}

		if (target) {

			Vector3 point = camera.WorldToViewportPoint (target.position);

			// This is the world offset from the point at the view centre, taken at the target's
			// depth, to the target; moving the camera by it centres the target.
			Vector3 delta = target.position - camera.ViewportToWorldPoint (new Vector3 (0.5F, 0.5F, point.z));

			Vector3 destination = this.transform.position + delta;

			this.transform.position = Vector3.SmoothDamp (this.transform.position, destination, ref velocity, dampTime);
		}
	}
}
