// Stand-in for the Everyplay screen-recording plug-in. A device service is not rebuilt here: it keeps
// whether it is recording and whether a recording was made, and prints what would play.
using UnityEngine;

public static class Everyplay
{
	static bool recording;
	static bool recorded;

	internal static void Reset()
	{
		recording = recorded = false;
	}

	public static bool IsSupported()
	{
		return true;
	}

	public static bool IsRecordingSupported()
	{
		return true;
	}

	public static bool IsRecording()
	{
		return recording;
	}

	public static void StartRecording()
	{
		recording = true;
		Engine.Print("Everyplay: recording started");
	}

	public static void StopRecording()
	{
		recording = false;
		recorded = true;
		Engine.Print("Everyplay: recording stopped");
	}

	public static void PlayLastRecording()
	{
		Engine.Print(recorded ? "Everyplay: the last recording plays" : "Everyplay: there is no recording");
	}
}
