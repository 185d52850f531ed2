// Stand-in for Everyplay, a recording service that cannot run here: it is supported, it tells each
// handler that recording is ready as the handler subscribes, and it keeps one recording flag.
using UnityEngine;

public static class Everyplay
{
	public delegate void ReadyForRecordingDelegate(bool enabled);

	static bool recording;

	public static event ReadyForRecordingDelegate ReadyForRecording
	{
		add { value(true); }
		remove { }
	}

	public static bool IsSupported() { return true; }

	public static void SetMaxRecordingMinutesLength(int minutes) { Debug.Log("[Everyplay] clips up to " + minutes + " min"); }

	public static bool IsRecording() { return recording; }

	public static void StartRecording()
	{
		recording = true;
		Debug.Log("[Everyplay] recording started");
	}

	public static void StopRecording()
	{
		recording = false;
		Debug.Log("[Everyplay] recording stopped");
	}

	internal static void Reset()
	{
		recording = false;
	}
}
