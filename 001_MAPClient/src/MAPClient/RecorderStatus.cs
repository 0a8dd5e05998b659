namespace MAPClient
{
	/// <summary>
	/// State of a voice note in PlayRecordHandler and PlayerRecorder.
	/// </summary>
	public enum RecorderStatus
	{
		Init,
		Playing,
		Pause,
		Recording
	}
}
