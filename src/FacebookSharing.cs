using System;
using UnityEngine;

/// <summary>
/// Shares the store link on Facebook by opening its share address with the picture, caption and
/// description.
/// </summary>
public class FacebookSharing : MonoBehaviour
{
	public static FacebookSharing instance = null;
	public static string GOOGLE_PLAY_URL = string.Empty;
	public static string PHOTO_URL = string.Empty;

	private const string SHARE_URL = "https://www.facebook.com/dialog/feed";

	private void Awake()
	{
		//Singleton
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}

	public void Post(string caption, string description)
	{
		string url = SHARE_URL
			+ "?link=" + Uri.EscapeDataString(GOOGLE_PLAY_URL)
			+ "&picture=" + Uri.EscapeDataString(PHOTO_URL)
			+ "&caption=" + Uri.EscapeDataString(caption)
			+ "&description=" + Uri.EscapeDataString(description);
		Application.OpenURL(url);
	}
}
