/*
 * Declares P/Invoke entry points into coredll.dll for the Windows CE waveform audio API (output
 * and input device handles, buffer headers, playback and recording control) and adds volume
 * helpers on top of them. The volume helpers come in two forms: the parameterless ones open output
 * device 0 with a default format, use it and close it again within one call, while the
 * handle-taking ones act on a device the caller has already opened and still owns.
 */
using System;
using System.Runtime.InteropServices;


namespace BelmeRia.Win32
{
	public class Wave
	{
		/// <summary>
		/// SetLastError lets a caller read the native error through Marshal.GetLastWin32Error after
		/// any of these calls; the int each one returns is the API's result code.
		/// </summary>
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInGetPosition(IntPtr hWaveIn, ref MMTIME lpInfo, int uSize);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutGetPosition(IntPtr hWaveOut, ref MMTIME lpInfo, int uSize);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutGetNumDevs();
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInGetNumDevs();
		/// <summary>
		/// The device handle comes back through the out parameter; a zero callback with fdwOpen 0
		/// asks for no completion notifications.
		/// </summary>
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutOpen(out IntPtr t, uint id, WaveFormatEx pwfx, IntPtr dwCallback, Int32 dwInstance, Int32 fdwOpen);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutGetVolume(IntPtr hwo, ref Int32 pdwVolume);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutSetVolume(IntPtr hwo, Int32 dwVolume);
		/// <summary>
		/// Each header call has a byte-array form for a header marshalled in a managed buffer and
		/// an IntPtr form for one held in unmanaged memory; cbwh is the header size in bytes.
		/// </summary>
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutPrepareHeader(IntPtr hwo, byte [] pwh, int cbwh);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutPrepareHeader(IntPtr hwo, IntPtr lpHdr, int cbwh);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutWrite(IntPtr hwo, byte [] pwh, int cbwh);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutWrite(IntPtr hwo, IntPtr lpHdr, int cbwh);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutUnprepareHeader(IntPtr hwo, byte [] pwh, int cbwh);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutUnprepareHeader(IntPtr hwo, IntPtr lpHdr, int cbwh);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutClose(IntPtr hwo);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutPause(IntPtr hwo);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutRestart(IntPtr hwo);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveOutReset(IntPtr hwo);


		/// <summary>
		/// Unlike the other entry points this open is internal, so only this assembly can open
		/// input devices through it.
		/// </summary>
		[DllImport("coredll.dll", SetLastError=true)]
		internal static extern int waveInOpen(out IntPtr t, uint id, WaveFormatEx pwfx, IntPtr dwCallback, Int32 dwInstance, Int32 fdwOpen);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInClose(IntPtr hDev);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInPrepareHeader(IntPtr hwi, byte [] pwh, int cbwh);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInPrepareHeader(IntPtr hwi, IntPtr lpHdr, int cbwh);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInStart(IntPtr hwi);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInUnprepareHeader(IntPtr hwi, byte [] pwh, int cbwh);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInUnprepareHeader(IntPtr hwi, IntPtr lpHdr, int cbwh);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInStop(IntPtr hwi);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInReset(IntPtr hwi);
		/// <summary>
		/// The device capabilities are written into the caller's byte array, which must be at least
		/// cbwic bytes long.
		/// </summary>
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInGetDevCaps(int uDeviceID, byte [] pwic, int cbwic);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInAddBuffer(IntPtr hwi,byte [] pwh, int cbwh);
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int waveInAddBuffer(IntPtr hwi, IntPtr lpHdr, int cbwh);
		

		/// <summary>
		/// The constructor is private, so no instance can be created outside the class.
		/// </summary>
		private Wave() 
		{		
		}
		/// <summary>
		/// This method sets the volume for the waveform device.
		/// </summary>
		public void SetVolume(Int32 Volume)
		{
			// A freshly constructed WaveFormatEx is passed unfilled, since the handle is needed
			// only for the volume call and no audio is written.
			WaveFormatEx wfx = new WaveFormatEx();
			IntPtr hWaveOut = IntPtr.Zero;
			waveOutOpen(out hWaveOut, 0, wfx, IntPtr.Zero, 0, 0);
			waveOutSetVolume(hWaveOut, Volume);
			waveOutClose( hWaveOut );
		}
		/// <summary>
		/// This method sets the volume for the waveform device represented by hWaveOut.
		/// </summary>
		public void SetVolume(IntPtr hWaveOut, Int32 Volume)
		{
			// Only sets the level; the handle stays open and remains the caller's to close.
			waveOutSetVolume(hWaveOut, Volume);
		}
		/// <summary>
		/// Returns the current volume for the waveform output device
		/// </summary>
		public Int32 GetVolume()
		{
			WaveFormatEx wfx = new WaveFormatEx();
			IntPtr hWaveOut = IntPtr.Zero;
			// Starts at 0, and the value returned is whatever waveOutGetVolume has written into
			// it.
			Int32 Volume = 0;
			waveOutOpen(out hWaveOut, 0, wfx, IntPtr.Zero, 0, 0);
			waveOutGetVolume(hWaveOut, ref Volume);
			waveOutClose(hWaveOut);
			return Volume;
		}
		/// <summary>
		/// Returns the current volume for the device represented by hwaveOut
		/// </summary>
		public Int32 GetVolume(IntPtr hWaveOut)
		{
			// The same two 16-bit channel levels packed into one Int32 as in SetVolume.
			Int32 vol = 0;
			waveOutGetVolume(hWaveOut, ref vol);
			return vol; 
		}
	}
}
