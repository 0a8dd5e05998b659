/*
 * Declares a flags enum of PCM sample formats, each a distinct power of two so several can be
 * combined, plus an 8 kHz GSM entry, and the delegate shapes for wave open, close, done and
 * finished callbacks.
 */
using System;

namespace BelmeRia.Multimedia.Audio
{
	/// <summary>
	/// Summary description for SoundFormat.
	/// </summary>
	[FlagsAttribute]	
	public enum SoundFormats
	{
		/// <summary>
		/// Zero sets no bits, so it stands for no usable format.
		/// </summary>
		InvalidFormat=0,
		// PCM
		Mono8bit11kHz=1,
		Stereo8bit11kHz=2,
		Mono16bit11kHz=4,
		Stereo16bit11kHz=8,
		Mono8bit22kHz=16,
		Stereo8bit22kHz=32,
		Mono16bit22kHz=64,
		Stereo16bit22kHz=128,
		Mono8bit44kHz=256,
		Stereo8bit44kHz=512,
		Mono16bit44kHz=1024,
		Stereo16bit44kHz=2048,
		
		GSM8kHz=4096
		
	}

	public delegate void WaveOpenHandler(object sender);
	public delegate void WaveCloseHandler(object sender);
	public delegate void WaveDoneHandler(object sender, IntPtr wParam, IntPtr lParam);

	public delegate void WaveFinishedHandler();

	
}
