/*
 * Moves three background layers at different speeds. The first instance to start becomes the
 * shared instance and finds the scrollers under BG/Front, BG/Mid and BG/Back; a later copy only
 * logs an error and keeps null references. Scroll advances each found layer by its own speed and
 * skips any layer that was not found.
 */
using UnityEngine;

public class BGScrollManager : MonoBehaviour {

	// simple singleton instance

	public static BGScrollManager instance;

	private BackgroundScroller frontGroundScroller;
	private BackgroundScroller midGroundScroller;
	private BackgroundScroller backGroundScroller;

	/// <summary>
	/// Added to a layer's texture offset on each Scroll call, so the front moves three times as far
	/// as the back.
	/// </summary>
	public float frontGroundSpeed = 0.3f;
	public float midGroundSpeed   = 0.2f;
	public float backGroundSpeed  = 0.1f;

	// Use this for initialization
	void Start () {

		if (instance == null)
		{
			instance = this;

			// Get references to our scrollers in the scene
			GameObject go = GameObject.Find ("BG/Front");
			frontGroundScroller = go != null ? go.GetComponent<BackgroundScroller> () :  null;

			go = GameObject.Find ("BG/Mid");
			midGroundScroller= go != null ? go.GetComponent<BackgroundScroller> () :  null;

			go = GameObject.Find ("BG/Back");
			backGroundScroller = go != null ? go.GetComponent<BackgroundScroller> () :  null;


		 }
		else
		{
			Debug.LogError ("Oops!Duplicate of BGScrollManager");
		}
			
	}
	
	public void Scroll () {
			
		// Scroll all three background scrollers

		if (frontGroundScroller != null)
		{
			frontGroundScroller.Scroll (frontGroundSpeed);
		}

		if (midGroundScroller != null)
		{
			midGroundScroller.Scroll (midGroundSpeed);
		}

		if (backGroundScroller != null)
		{
			backGroundScroller.Scroll (backGroundSpeed);
		}

	}
}
