// Stand-in for Everyplay (the video recording and sharing service): records in name only and prints what it is asked.
using System.Collections.Generic;

public static class Everyplay
{
	public static event System.Action RecordingStarted;
	public static event System.Action RecordingStopped;
	/// <summary>
	/// No upload event is ever raised in this stub, unlike Everyplay, which raises these while a
	/// shared video uploads.
	/// </summary>
	public static event System.Action<int> UploadDidStart;
	public static event System.Action<int, float> UploadDidProgress;
	public static event System.Action<int> UploadDidComplete;
	public static bool recording;
	public static Dictionary<string, object> metadata = new Dictionary<string, object>();

	private static void Print(string what)
	{
		System.Console.WriteLine("everyplay " + what);
	}

	public static void StartRecording()
	{
		recording = true;
		metadata.Clear();
		Print("recording");
		if(RecordingStarted != null)
			RecordingStarted();
	}

	public static void StopRecording()
	{
		if(!recording)
			return;
		recording = false;
		Print("stopped");
		if(RecordingStopped != null)
			RecordingStopped();
	}

	public static void PauseRecording() { Print("paused"); }
	public static void ResumeRecording() { Print("resumed"); }
	public static void Show() { Print("shown"); }
	public static void PlayLastRecording() { Print("playing the last recording"); }
	public static void ShowSharingModal() { Print("sharing"); }

	public static void SetMetadata(string key, object value)
	{
		metadata[key] = value;
	}
}
