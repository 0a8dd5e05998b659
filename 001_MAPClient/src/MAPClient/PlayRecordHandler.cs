/*
 * Records and plays back one audio file at a fixed path through a Recorder and a Player, and
 * tracks what it is doing in the _status, _preStatus and _nextStatus fields. Positions and lengths
 * are byte offsets into the audio data after a fixed-size header, and they are turned into times
 * with the GSM 8 kHz format. Recording from a point while playing takes two steps: RecordAt stops
 * the player and sets _nextStatus, and the player's close callback then truncates the file and
 * starts the recorder. The finish callbacks move the state to Pause or Init and raise this class's
 * events, which the code invokes without a null check, so handlers must be attached first.
 */
using System;
using System.IO;
using OpenNETCF.Media;
using System.Windows.Forms;
using BelmeRia.Multimedia.Audio;

namespace MAPClient
{
	public class PlayRecordHandler
	{
		#region private member
		/// <summary>
		/// Bytes at the start of the file that count as header: they are subtracted from file
		/// lengths and kept when the file is truncated.
		/// </summary>
		private const long PCM_HEADER_LEN = 60;
		private const long BLOCK_BOUNDARY = (325);

		
		#endregion

		public event WaveFinishedHandler DoneRecording, DonePlaying, DonePausing;

		public event WaveOpenHandler StartRecording, StartPlaying;
		/// <summary>
		/// _preStatus is the state before the last change, and many branches read the pair.
		/// _nextStatus is Recording only while the player is closing before a recording starts.
		/// </summary>
		public RecorderStatus _status, _preStatus,  _nextStatus;

		#region private member

		private Recorder _recorder = new Recorder();
		public Player _player = new Player();

		private string _tempFilePath;
		
		/// <summary>
		/// Byte offset handed from RecordAt to the player close callback, where recording restarts
		/// from it.
		/// </summary>
		private long _curPosition;
		/// <summary>
		/// The player stream is opened by PlayAt, and while playing its length minus the header is
		/// the Length.
		/// </summary>
		private FileStream _playerStream, _recorderStream;

		public long Position
		{
			get
			{
				return GetCurStreamPosition();
			}
		}
		public RecorderStatus CurStatus
		{
			get
			{
				return _status;
			}
		}
		public RecorderStatus PrevStatus
		{
			get
			{
				return _preStatus;
			}
		}
		public long Length
		{
			get
			{
				return GetCurStreamLength();
			}
		}
		public TimeSpan TotalTime
		{
			get
			{
				return CalculateWaveTimeByLen(GetCurStreamLength());
			}
		}
		public TimeSpan CurTime
		{
			get
			{
				return CalculateWaveTimeByLen(GetCurStreamPosition());
			}
		}

		
		/// <summary>
		/// Seeking acts only in Playing, Init or Pause; during Recording it does nothing.
		/// </summary>
		public void GoBegin()
		{
			if (_status == RecorderStatus.Playing || _status == RecorderStatus.Init || _status == RecorderStatus.Pause)
			{
				this.PlayAt(0);
			}
		}
		public void GoEnd()
		{
			if (_status == RecorderStatus.Playing || _status == RecorderStatus.Init|| _status == RecorderStatus.Pause)
			{
				// PlayAt with pos equal to Length takes its end-of-stream branch, which stops or
				// finishes playback rather than playing.
				this.PlayAt(this.Length);
			}
		}
		public void GoForward(double percent)
		{
			if (_status == RecorderStatus.Playing || _status == RecorderStatus.Init|| _status == RecorderStatus.Pause)
			{
				// percent is a fraction of the whole length; e.g. Length 10000, position 2000,
				// percent 0.1 gives 3000. The result is clamped to Length.
				long pos = Convert.ToInt64(this.GetCurStreamPosition() + (this.Length * percent));
				pos = (pos <= this.Length) ? pos : this.Length;
				this.PlayAt(pos);
			}

		}
		public void GoBackward(double percent)
		{
			if (_status == RecorderStatus.Playing || _status == RecorderStatus.Init || _status == RecorderStatus.Pause)
			{
				long pos = Convert.ToInt64(this.GetCurStreamPosition() - (this.Length * percent));
				pos = (pos >= 0) ? pos : 0;
				this.PlayAt(pos);
			}
		}
		public void GoForward(TimeSpan step)
		{
			
			if (_status == RecorderStatus.Playing || _status == RecorderStatus.Init || _status == RecorderStatus.Pause)
			{
				// The step is turned into a byte count in the GSM format before it is added.
				long pos = this.GetCurStreamPosition() + this.CalculateWaveLenByTime(step);
				pos = (pos <= this.Length) ? pos : this.Length;
				this.PlayAt(pos);
			}
		}
		public void GoBackward(TimeSpan step)
		{
			if (_status == RecorderStatus.Playing || _status == RecorderStatus.Init|| _status == RecorderStatus.Pause)
			{

				long pos = this.GetCurStreamPosition() - this.CalculateWaveLenByTime(step);
				pos = (pos >= 0 ) ? pos : 0;
				this.PlayAt(pos);
			}
		}

		/// <summary>
		/// Picks the position source by state. Playing, or paused from playing, reads the player.
		/// Recording, or paused from recording, uses the recorded length because recording appends
		/// at the end. In Init it is the full length after any earlier activity, 0 on a fresh
		/// handler, and -1 when there is no file. A -1 also makes Length -1, so PlayAt's range
		/// check rejects every position.
		/// </summary>
		private  long GetCurStreamPosition()
		{
			if ((_status == RecorderStatus.Playing || (_status == RecorderStatus.Pause && _preStatus == RecorderStatus.Playing)))
			{
				return _player.Position();
			}
			else if (_status == RecorderStatus.Recording || (_status == RecorderStatus.Pause && _preStatus == RecorderStatus.Recording) )
			{
				return _recorder.Length();
			}
			else if (_status == RecorderStatus.Init && this.IsVoiceNoteExist() && _preStatus != RecorderStatus.Init)
			{
				return this.GetCurStreamLength();
			}
			else if (_status == RecorderStatus.Init && this.IsVoiceNoteExist() && _preStatus == RecorderStatus.Init)
			{
				return 0;
			}
			else
			{
				return -1;
			}
		}
		private  long  GetCurStreamLength()
		{
			if ((_status == RecorderStatus.Playing || (_status == RecorderStatus.Pause && _preStatus == RecorderStatus.Playing)))
			{
				return _playerStream.Length - PCM_HEADER_LEN;
			}
			else if (_status == RecorderStatus.Recording || (_status == RecorderStatus.Pause && _preStatus == RecorderStatus.Recording))
			{
				return _recorder.Length();
			}
			else if (_status == RecorderStatus.Init && this.IsVoiceNoteExist())
			{
				// Opened with ReadWrite sharing so it can be read while another stream holds the
				// file; a file shorter than the header counts as length 0.
				FileStream fileStream = new FileStream(_tempFilePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);
				long fileLength = (fileStream.Length < PCM_HEADER_LEN) ? 0 : fileStream.Length - PCM_HEADER_LEN;
				fileStream.Close();
				return fileLength;
			}
			else
			{
				return -1;
			}
		}
		private TimeSpan CalculateWaveTimeByLen(long streamLength)
		{
			TimeSpan result = Audio.CalculateWaveTimeByLen(format, streamLength);
			return result;

		}
		private  long CalculateWaveLenByTime(TimeSpan streamTime)
		{
			return Audio.CalculateWaveLenByTime(format, streamTime);
		}
		#endregion

		BelmeRia.Multimedia.Audio.SoundFormats format = BelmeRia.Multimedia.Audio.SoundFormats.GSM8kHz;
		/// <summary>
		/// Wires the recorder and player callbacks and puts all three states at Init; the file at
		/// path is not created here.
		/// </summary>
		public  PlayRecordHandler(string path)
		{
			_recorder.DoneRecording += new BelmeRia.Multimedia.Audio.WaveFinishedHandler(this._recorder_DoneRecording);
			_player.DonePlaying += new BelmeRia.Multimedia.Audio.WaveDoneHandler(this._player_DonePlaying);
			_player.WaveClose += new BelmeRia.Multimedia.Audio.WaveCloseHandler(_player_WaveClose);
			_status = RecorderStatus.Init;
			_preStatus =RecorderStatus.Init ;
			_nextStatus = RecorderStatus.Init;
			_tempFilePath = path;
		}

	
		public bool IsVoiceNoteExist()
		{
			return File.Exists(this._tempFilePath);
		}

		public void ClearVoiceNote()
		{


			if (_tempFilePath != null)
			{
				if (File.Exists(_tempFilePath))
					File.Delete(_tempFilePath);
			}
		}

		#region private member
		/// <summary>
		/// Truncates an existing file to the header plus pos bytes by copying them to a sibling
		/// path and renaming it back, then opens the file for writing. E.g. "note.wav" gives the
		/// temp name "note1.wav", and pos 1000 keeps the first 1060 bytes.
		/// </summary>
		private FileStream GetRecorderStream(long pos)
		{
				FileStream recorderStream;

				if (IsVoiceNoteExist())
				{
					String TempPath = this._tempFilePath.Insert(this._tempFilePath.Length - 4, "1");

					//read stream from the cur postion
					FileStream fileStream	= new FileStream(_tempFilePath, FileMode.Open,FileAccess.Read,FileShare.None);
					FileStream tempStream	= new FileStream(TempPath, FileMode.Create,	FileAccess.Write,FileShare.None);
		

					BinaryReader reader = new BinaryReader(fileStream);
					BinaryWriter writer = new BinaryWriter(tempStream);
					// ReadBytes returns fewer bytes if the file is shorter, so the copy never
					// pads; the int cast limits pos to int range.
					writer.Write(reader.ReadBytes((int)(PCM_HEADER_LEN+ pos)));
					fileStream.Close();
					tempStream.Close();
					reader.Close();
					writer.Close();
					File.Delete(_tempFilePath);
					File.Move(TempPath,_tempFilePath);
			

				}
				// OpenOrCreate makes a new file when none existed; the stream starts at offset 0,
				// and the recording offset is passed to the recorder separately.
				recorderStream = new FileStream(_tempFilePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
				return recorderStream;
		}

		public void RecordAt(long pos)
		{
				
				try
				{
					// If more than two seconds of audio lie after pos, the user must confirm, and
					// Cancel returns before any state changes. E.g. Length 50000 and pos 10000
					// leaves 40000 bytes to measure.
					if (CalculateWaveTimeByLen(this.Length - pos) > new TimeSpan(0, 0, 2))
					{
						SystemSounds.Beep.Play();
						SystemSounds.Beep.Play();
						DialogResult res = MessageBox.Show("Position not at end, some dictation will be lost","Overwrite",MessageBoxButtons.OKCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
						if (res != DialogResult.OK)
							return ;
					}
					else
					{
						SystemSounds.Beep.Play();
					}
					// While playing, recording cannot start at once: the player is stopped and
					// _player_WaveClose starts the recorder when the player closes.
					if ((_preStatus == RecorderStatus.Playing && _status == RecorderStatus.Pause) ||_status == RecorderStatus.Playing)
					{
						
						_curPosition = pos;
						this._player.Stop();
						_nextStatus = RecorderStatus.Recording;
						
					}
					else if ((_preStatus == RecorderStatus.Recording && _status == RecorderStatus.Pause) || _status == RecorderStatus.Init)
					{
						_preStatus = _status;
						_status = RecorderStatus.Recording;
						_recorderStream = this.GetRecorderStream(pos);
						_recorder.RecordFor (_recorderStream, 5555, format, pos);
					    this.StartRecording.Invoke(this);
					}
				
				}
				catch(Exception e)
				{
					System.Console.WriteLine(e.ToString());
					throw e;
				}

		}
		#endregion

		#region  GET VOICENOTE OPERATION
		/// <summary>
		/// Starts playback six seconds of audio before the end, or at 0 when the note is shorter.
		/// </summary>
		public void PlayAtLast(TimeSpan pos)
		{
			long lastPos = this.Length - this.CalculateWaveLenByTime(new TimeSpan(0, 0, 6));
			lastPos = (lastPos >= 0 ) ? lastPos : 0;
			this.PlayAt(lastPos);

		}
		public void PlayAt(long pos)
		{

			try
			{
				// Only positions in [0, Length) start playback, and exactly Length means the end;
				// any other value does nothing.
				if ( pos >= 0 && pos < Length )
				{
					// After a paused recording or from Init no player stream is open, so one is
					// opened; a paused or running player is restarted at pos instead.
					if ( _preStatus == RecorderStatus.Recording && _status == RecorderStatus.Pause)
					{
						_preStatus = _status;
						_status = RecorderStatus.Playing;
						if (File.Exists(this._tempFilePath))
						{
							_playerStream = new FileStream(_tempFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
							_player.Play(_playerStream, pos);
							
							this.StartPlaying.Invoke(this);
						}
					}
					else if ((_preStatus == RecorderStatus.Playing && _status == RecorderStatus.Pause))
					{
						_preStatus = _status;
						_status = RecorderStatus.Playing;
						_player.RestartAt(pos);
						this.StartPlaying.Invoke(this);
					}
					else if (_status == RecorderStatus.Init)
					{
						_preStatus = _status;
						_status = RecorderStatus.Playing;
						//stream position
						if (File.Exists(this._tempFilePath))
						{
							_playerStream = new FileStream(_tempFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
							_player.Play(_playerStream, pos);
							this.StartPlaying.Invoke(this);
						}
					}
	
					else if (_status == RecorderStatus.Playing)
					{
						_preStatus = _status;
						_status = RecorderStatus.Playing;
						//stream position
						_player.RestartAt(pos);
						this.StartPlaying.Invoke(this);
					}
				}
				else if (pos == Length)
				{
					// Stopping the player leads to _player_WaveClose, which sets Init and raises
					// DonePlaying.
					if (_status == RecorderStatus.Playing)
					{
						_player.Stop();
					}
					else if (_preStatus == RecorderStatus.Playing && _status == RecorderStatus.Pause)
					{
						_player.Stop();
					}
					else if (_preStatus == RecorderStatus.Recording && _status == RecorderStatus.Pause)
					{
						_status = RecorderStatus.Init;
						// Setting _preStatus to Playing makes GetCurStreamPosition report the full
						// length, so the position sits at the end.
						_preStatus = RecorderStatus.Playing;
						this.DonePlaying();
					}
					else if (_status == RecorderStatus.Init)
					{
						_status = RecorderStatus.Init;
						_preStatus = RecorderStatus.Playing;
						this.DonePlaying();
					}
				}
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.ToString());
				throw e;
			}
		}
		public VoiceNote GetVoiceNote()
		{
			// Reads the whole file, header included; FileMode.Open throws if the file is missing.
			Stream stream = new FileStream(_tempFilePath, FileMode.Open, FileAccess.Read);
			stream.Position = 0;
			BinaryReader br = new BinaryReader(stream); 
			VoiceNote note = new VoiceNote(br.ReadBytes((int)stream.Length));
			br.Close();
			stream.Close();
			return note;
		}
		/// <summary>
		/// A null note is replaced by a new one; either way it is pointed at this handler's file,
		/// and the result is always true.
		/// </summary>
		public bool SetVoiceNote(VoiceNote note)
		{


			if (note == null) 
				note = new VoiceNote();
			note.FilePath = this._tempFilePath;
			note.GetVoiceInFile();

			return true;
		}
		#endregion

		#region HANDLER
		/// <summary>
		/// Only stops the device; the state changes come from the recorder and player callbacks. It
		/// does nothing in Init or in a paused recording, and it always returns null.
		/// </summary>
		public VoiceNote Stop()
		{
				if (_status == RecorderStatus.Recording)
				{
					_recorder.Stop();
				}
				else if (_status == RecorderStatus.Playing)
				{
					this._player.Stop();
				}
				else if ( _status == RecorderStatus.Pause && _preStatus == RecorderStatus.Playing)
				{
					this._player.Stop();
				}
			return null;
		}
		public VoiceNote Pause()
		{
				// Stopping the recorder fires _recorder_DoneRecording, which puts the state in
				// Pause after Recording so a later RecordAt or PlayAt continues from there.
				if (_status == RecorderStatus.Recording)
				{
					_recorder.Stop();
				}
				else if (_status == RecorderStatus.Playing)
				{
					this._player.Pause();
					// The state is switched before reading the position so that
					// GetCurStreamPosition takes the paused-from-playing branch and asks the
					// player.
					_preStatus = _status;
					_status = RecorderStatus.Pause;
					// Kept as the position where playback was paused.
					_curPosition = GetCurStreamPosition();
					this.DonePausing.Invoke();
				}
			return null;
		}
		public void _recorder_DoneRecording()
		{

			// After Recording this leaves Pause with _preStatus Recording, the pair that PlayAt,
			// RecordAt and the position code treat as a paused recording.
			_preStatus = _status;
			_status = RecorderStatus.Pause;

			this.DoneRecording(); 

			
		}

		private void _player_WaveClose(object sender)
		{

			// A close requested by RecordAt, either while playing or while paused from playing,
			// turns into a recording at the saved position.
			if ((_nextStatus == RecorderStatus.Recording && _preStatus == RecorderStatus.Playing && _status == RecorderStatus.Pause) || (_nextStatus == RecorderStatus.Recording && _status == RecorderStatus.Playing))
			{

				_preStatus = _status;
				_status = RecorderStatus.Recording;
				// Cleared so later player closes end in Init rather than recording again.
				_nextStatus = RecorderStatus.Init;
				// _curPosition is the pos passed to RecordAt, so recording resumes from there.
				_recorderStream = GetRecorderStream(_curPosition);
				_recorder.RecordFor (_recorderStream, 5555, format, _curPosition);
				
				StartRecording.Invoke(this);
				return;
			}
			else if (_status == RecorderStatus.Playing && _nextStatus != RecorderStatus.Recording)
			{
				// A normal end of playback or a stop goes to Init with a non-Init _preStatus, so
				// Position then reports the full length.
				_preStatus = _status;
				_status = RecorderStatus.Init;
				DonePlaying.Invoke();
			}
			else if (_status == RecorderStatus.Pause && _nextStatus != RecorderStatus.Recording)
			{
				_preStatus = _status;
				_status = RecorderStatus.Init;
				DonePlaying.Invoke();
			}
		}
		private void _player_DonePlaying(object sender, IntPtr wParam, IntPtr lParam)
		{

		}
		#endregion

		#region public member

		/// <summary>
		/// The value goes straight to the player and is not range-checked here.
		/// </summary>
		public void SetVolume(int vol)
		{
			_player.Volume = vol;
		}
		#endregion
	}
}
