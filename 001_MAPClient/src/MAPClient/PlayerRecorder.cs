/*
 * Plays, records, seeks and pauses a voice note through a PlayRecordHandler, then hands the
 * resulting bytes back to the caller. Callers pass audio in with setVoiceData and read it back
 * with getVoiceData. The changed flag, set when a recording finishes, decides whether those bytes
 * come from the handler or from the array that was passed in. The handler's start events create a
 * 200 ms timer that refreshes either the progress bar or the time label. Its done events dispose
 * that timer, do a last refresh and call SetButtons, which enables controls from the handler's
 * CurStatus. Seek and record positions map the 0–100 progress bar onto the handler's Length.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using OpenNETCF.Windows.Forms;


namespace MAPClient
{
	public class PlayerRecorder : Form
	{
        /// <summary>
        /// Owns the audio and raises the start and done events that drive this form. Being public,
        /// code outside the form can also call it directly.
        /// </summary>
        public PlayRecordHandler _recorder;
        /// <summary>
        /// Set only by _recorder_DoneRecording and never cleared after construction. getVoiceData
        /// uses it to choose where the bytes come from.
        /// </summary>
        private bool changed;
        /// <summary>
        /// When true, SetButtons keeps the record button disabled in every status.
        /// </summary>
        private bool read_only = false;
		private System.Windows.Forms.Button butInterrupt;
		private System.Windows.Forms.TrackBar trbProgress;
        private System.Windows.Forms.Label lblTotalTime;
        /// <summary>
        /// Holds the last array given to setVoiceData, or the bytes fetched by getVoiceData after a
        /// recording. It is null until one of them sets it.
        /// </summary>
        private byte[] data;
        /// <summary>
        /// Created afresh on each StartPlaying, and disposed by the done events or by the next
        /// start of either kind.
        /// </summary>
        private System.Windows.Forms.Timer _playingTimer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox picRecording;
        /// <summary>
        /// Created on each StartRecording and disposed by DoneRecording or by the next start, so at
        /// most one of the two timers is live.
        /// </summary>
        private System.Windows.Forms.Timer _recordingTimer;
        private System.Windows.Forms.TrackBar trkVolume;
		private Button2 butGoBegin;
		private Button2 butGoBackward;
		private Button2 butGoEnd;
		private Button2 butGoForward;
        private Button2 butRecord;
        private Button2 butPause;
        private Button2 butPlay;
        private Button2 btnVolumn;

        /// <summary>
        /// Only SetButtons reads this, so a change shows at the next status change or load.
        /// </summary>
        public bool Readonly
        {
            get { return this.read_only; }
            set { this.read_only = value; }
        }

		public PlayerRecorder()
		{
			InitializeComponent();

            _recorder = new PlayRecordHandler(@"Program Files//Tempfile");
            // A new player holds no note until one is handed to it.
            _recorder.ClearVoiceNote();

            // The handler events are the only thing that starts and stops the timers and refreshes
            // the buttons, so they are wired before any play or record can begin.
            _recorder.DonePlaying += new BelmeRia.Multimedia.Audio.WaveFinishedHandler(_recorder_DonePlaying);
            _recorder.DoneRecording += new BelmeRia.Multimedia.Audio.WaveFinishedHandler(_recorder_DoneRecording);
            _recorder.DonePausing += new BelmeRia.Multimedia.Audio.WaveFinishedHandler(_recorder_DonePausing);
            _recorder.StartPlaying += new BelmeRia.Multimedia.Audio.WaveOpenHandler(_recorder_StartPlaying);
            _recorder.StartRecording += new BelmeRia.Multimedia.Audio.WaveOpenHandler(_recorder_StartRecording);

            trbProgress.MouseDown += new MouseEventHandler(trbProgress_MouseDown);
            trbProgress.MouseMove += new MouseEventHandler(trbProgress_MouseMove);
            trbProgress.MouseUp += new MouseEventHandler(trbProgress_MouseUp);
            trbProgress.Click += new EventHandler(trbProgress_Click);
            trbProgress.ValueChanged += new EventHandler(trbProgress_ValueChanged);

            changed = false;
        }
        
        public bool Changed
        {
            get{   return changed;   }  
        }

        /// <summary>
        /// Keeps the array and also wraps it in a VoiceNote for the handler. Until a recording
        /// finishes, getVoiceData returns this same array. Calling it before the form loads lets
        /// VoiceNote_Load see the note's time and existence.
        /// </summary>
        public void setVoiceData(byte[] data) {
            this.data = data;
            _recorder.SetVoiceNote(new VoiceNote(data));
        }
         
        /// <summary>
        /// What was recorded is in the recorder's file.
        /// </summary>
        public byte[] getVoiceData() {
            // After a recording, pulls the handler's in-memory bytes and replaces the cached
            // array. Otherwise it returns whatever setVoiceData stored, which is null if nothing
            // was set.
            if (changed)
                this.data = _recorder.GetVoiceNote().GetVoiceInMemory();
            return this.data;
        }

        /// <summary>
        /// Maps CurStatus to control states. trbProgress stays disabled in every case, so the bar
        /// only displays position. A status other than the four listed leaves the controls as they
        /// were.
        /// </summary>
        private void SetButtons(PlayRecordHandler recorder)
        {
            switch (recorder.CurStatus)
            {
                case RecorderStatus.Init:
                    {
                        // With a note, Init allows navigation and play. Without one, only Suspend
                        // and, unless read-only, Record are enabled.
                        if (recorder.IsVoiceNoteExist())
                        {
                            this.butInterrupt.Enabled = true;
                            this.butGoBegin.Enabled = true;
                            this.butGoEnd.Enabled = true;
                            this.butGoBackward.Enabled = true;
                            this.butGoForward.Enabled = true;
                            this.butPlay.Enabled = true;
                            this.butRecord.Enabled = !this.Readonly;
                            this.butPause.Enabled = false;
                            this.trbProgress.Enabled = false;
                            this.trbProgress.Visible = true;
                            this.picRecording.Visible = false;
                        }
                        else
                        {
                            this.butInterrupt.Enabled = true;
                            this.butGoBegin.Enabled = false;
                            this.butGoEnd.Enabled = false;
                            this.butGoBackward.Enabled = false;
                            this.butGoForward.Enabled = false;
                            this.butPlay.Enabled = false;
                            this.butRecord.Enabled = !this.Readonly;
                            this.butPause.Enabled = false;
                            this.trbProgress.Enabled = false;
                            this.trbProgress.Visible = true;
                            this.picRecording.Visible = false;
                        }

                        break;
                    }
                // Pause gives the same layout as Init with a note: Play is back on and Pause is
                // off.
                case RecorderStatus.Pause:
                    {
                        this.butInterrupt.Enabled = true;
                        this.butGoBegin.Enabled = true;
                        this.butGoEnd.Enabled = true;
                        this.butGoBackward.Enabled = true;
                        this.butGoForward.Enabled = true;
                        this.butPlay.Enabled = true;
                        this.butRecord.Enabled = !this.Readonly;
                        this.butPause.Enabled = false;
                        this.trbProgress.Enabled = false;
                        this.trbProgress.Visible = true;
                        this.picRecording.Visible = false;

                        break;
                    }
                // During playback the Suspend button, whose handler closes the form, is disabled,
                // and only Pause replaces Play.
                case RecorderStatus.Playing:
                    {
                        this.butInterrupt.Enabled = false;
                        this.butGoBegin.Enabled = true;
                        this.butGoEnd.Enabled = true;
                        this.butGoBackward.Enabled = true;
                        this.butGoForward.Enabled = true;
                        this.butRecord.Enabled = !this.Readonly;
                        this.butPlay.Enabled = false;
                        this.butPause.Enabled = true;
                        this.trbProgress.Enabled = false;
                        this.trbProgress.Visible = true;
                        this.picRecording.Visible = false;

                        break;
                    }
                // While recording, every button except Pause is off, the progress bar is hidden
                // and the recording picture is shown.
                case RecorderStatus.Recording:
                    {
                        this.butInterrupt.Enabled = false;
                        this.butGoBegin.Enabled = false;
                        this.butGoEnd.Enabled = false;
                        this.butGoBackward.Enabled = false;
                        this.butGoForward.Enabled = false;
                        this.butPlay.Enabled = false;
                        this.butRecord.Enabled = false;
                        this.butPause.Enabled = true;
                        this.trbProgress.Enabled = false;
                        this.trbProgress.Visible = false;
                        this.picRecording.Visible = true;

                        break;
                    }
            }
        }

        /// <summary>
        /// Shows the note's total time as mm:ss and sets the buttons from the status the handler
        /// starts in.
        /// </summary>
        private void VoiceNote_Load(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            this.lblTotalTime.Text = GenTimeString(_recorder.TotalTime);
            SetButtons(_recorder);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Disposing the timer stops further ticks. The direct tick call afterwards moves the bar
        /// to the final position.
        /// </summary>
        private void _recorder_DonePlaying()
        {
            if (this._playingTimer != null)
                this._playingTimer.Dispose();

            SetButtons(_recorder);

            _playingTimer_Tick(null,null);
        }

        /// <summary>
        /// Handled the same way as the end of playback, so the bar freezes at the paused position.
        /// </summary>
        private void _recorder_DonePausing()
        {
            if( this._playingTimer != null )
                this._playingTimer.Dispose();

            SetButtons(_recorder);

            _playingTimer_Tick(null, null);
        }

        /// <summary>
        /// Marks the note changed so getVoiceData fetches the new bytes. The final tick refreshes
        /// the time label.
        /// </summary>
        private void _recorder_DoneRecording()
        {
            this.changed = true;

            if (this._recordingTimer != null)
                this._recordingTimer.Dispose();

            SetButtons(_recorder);

            _recordingTimer_Tick(null, null);
        }

        private void trbProgress_ValueChanged(object sender, System.EventArgs e)
        {
            
        }

		private void trbProgress_MouseDown(object sender, MouseEventArgs e)
		{
			MessageBox.Show("MouseDown");
		}

        private void trbProgress_MouseMove(object sender, MouseEventArgs e)
        {
            MessageBox.Show("MouseMove");
        }

		private void trbProgress_MouseUp(object sender, MouseEventArgs e)
		{
			MessageBox.Show("MouseUp");
		}

        private void _playingTimer_Tick(object sender, System.EventArgs e)
        {
            // Scales Position/Length to the bar's 0–100 range. For example, Position 3000 of
            // Length 12000 gives 0.25 × 100 = 25. Convert.ToInt32 rounds half to even, so 24.5
            // becomes 24, and anything above Maximum is clamped to it.
            int value = Convert.ToInt32((double)_recorder.Position / (double)_recorder.Length * this.trbProgress.Maximum);
            this.trbProgress.Value = value > this.trbProgress.Maximum ? this.trbProgress.Maximum : value;
        }

        private void _recordingTimer_Tick(object sender, System.EventArgs e)
        {
            // Each 200 ms tick refreshes the elapsed time and flips the picture, so it blinks 200
            // ms on and 200 ms off.
            this.lblTotalTime.Text = GenTimeString(_recorder.TotalTime);

            this.picRecording.Visible = !this.picRecording.Visible;
        }

        private void butGoForward_Click(object sender, System.EventArgs e)
        {
            // Skips ahead a fixed 6 seconds in the handler.
            _recorder.GoForward(new TimeSpan(0, 0, 6));
        }

        private void trbProgress_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("click");
        }

        private string GenTimeString(System.TimeSpan time)
        {
            // Uses only the Minutes and Seconds components, so hours drop out: 1:02:05 shows as
            // 02:05.
            string result = string.Format("{0:d2}:{1:d2}", time.Minutes, time.Seconds);

            return result;
        }

        private void butGoBackward_Click(object sender, System.EventArgs e)
        {
            // Steps back the same fixed 6 seconds that forward skips.
            _recorder.GoBackward(new TimeSpan(0, 0, 6));
        }

        private void butGoBegin_Click(object sender, System.EventArgs e)
        {
            _recorder.GoBegin();
        }

        private void butGoEnd_Click(object sender, System.EventArgs e)
        {
            _recorder.GoEnd();
        }

        /// <summary>
        /// Stops any playing or recording in the handler before closing the form.
        /// </summary>
        private void butFile_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            _recorder.Stop();
            Cursor.Current = Cursors.Default;

            this.Close();            
        }

        /// <summary>
        /// Follows the same stop-then-close order as butFile_Click. The wait cursor covers the time
        /// Stop takes.
        /// </summary>
        private void butInterrupt_Click(object sender, System.EventArgs e)
        {
            
            Cursor.Current = Cursors.WaitCursor;
            _recorder.Stop();
            bool tmp=_recorder.IsVoiceNoteExist();

            Cursor.Current = Cursors.Default;

            this.Close();
        }

        private void _recorder_StartPlaying(object sender)
        {
            // The immediate tick places the bar before the new timer's first tick 200 ms later.
            // Both old timers are disposed so only one runs.
            _playingTimer_Tick(null, null);

            if (this._playingTimer != null)
                this._playingTimer.Dispose();

            if (this._recordingTimer != null)
                this._recordingTimer.Dispose();

            this._playingTimer = new System.Windows.Forms.Timer();
            this._playingTimer.Interval = 200;
            this._playingTimer.Enabled = true;
            this._playingTimer.Tick += new EventHandler(_playingTimer_Tick);

            SetButtons(_recorder);
        }

        private void _recorder_StartRecording(object sender)
        {
            _recordingTimer_Tick(null, null);

            if (this._playingTimer != null)
                this._playingTimer.Dispose();

            if (this._recordingTimer != null)
                this._recordingTimer.Dispose();

            // Pins the bar to its end while recording. butPlay_Click checks for this value.
            this.trbProgress.Value = trbProgress.Maximum;

            this._recordingTimer = new System.Windows.Forms.Timer();
            this._recordingTimer.Interval = 200;
            this._recordingTimer.Enabled = true;
            this._recordingTimer.Tick += new EventHandler(_recordingTimer_Tick);

            SetButtons(_recorder);
        }

        private void trkVolume_ValueChanged(object sender, System.EventArgs e)
        {
            // trkVolume ranges from 0 to 65536. Any exception from SetVolume is swallowed, so the
            // slider can move without the volume changing.
            try { _recorder.SetVolume(trkVolume.Value); }
            catch { }
        }

        /// <summary>
        /// Pause is forwarded only while recording or playing. In Init or Pause the click does
        /// nothing.
        /// </summary>
        private void butPause_Click(object sender, System.EventArgs e)
        {
            if (_recorder.CurStatus == RecorderStatus.Recording)
                _recorder.Pause();
            else if (_recorder.CurStatus == RecorderStatus.Playing)
            {
                _recorder.Pause();
            }
            
        }

        private void butPlay_Click(object sender, System.EventArgs e)
        {
            // A second Play click during playback acts as Pause.
            if (_recorder.CurStatus == RecorderStatus.Playing)
            {
                _recorder.Pause();
                return;
            }

            // With the bar at its maximum, for example after recording pinned it, Play only steps
            // back 6 seconds and does not start playback.
            if (trbProgress.Value == trbProgress.Maximum)
            {
                _recorder.GoBackward(new TimeSpan(0, 0, 6));
                return;
            }

            // The start offset is Value/Maximum × Length. For example, 40 of 100 with a Length of
            // 50000 gives PlayAt(20000).
            _recorder.PlayAt(Convert.ToInt64((double)trbProgress.Value / (double)trbProgress.Maximum * _recorder.Length));            
            
        }

        /// <summary>
        /// When playing, the handler pauses first and then records at the bar's position. Init and
        /// Pause record at that position directly, and a click while recording does nothing.
        /// </summary>
        private void butRecord_Click(object sender, System.EventArgs e)
        {
            if (_recorder.CurStatus == RecorderStatus.Playing)
            {
                _recorder.Pause();
                _recorder.RecordAt(Convert.ToInt64((double)trbProgress.Value / (double)trbProgress.Maximum * _recorder.Length));                
            }
            else if (_recorder.CurStatus == RecorderStatus.Init)
                _recorder.RecordAt(Convert.ToInt64((double)trbProgress.Value / (double)trbProgress.Maximum * _recorder.Length));
                
            else if (_recorder.CurStatus == RecorderStatus.Pause)
                 _recorder.RecordAt(Convert.ToInt64((double)trbProgress.Value / (double)trbProgress.Maximum * _recorder.Length));                  
        }

        private void btnVolumn_Click(object sender, System.EventArgs e)
        {
            // Toggles the volume slider, and Update repaints it at once. btnVolumn itself starts
            // hidden.
            if (this.trkVolume.Visible)
            {
                this.trkVolume.Visible = false;
                this.trkVolume.Update();
            }
            else
            {
                this.trkVolume.Visible = true;
                this.trkVolume.Update();
            }

        }

        protected override void Dispose(bool disposing)
        {
            // Adds nothing to the base disposal. The timers are disposed only by the handler
            // events.
            base.Dispose(disposing);
        }


        /// <summary>
        /// Every location and size passes through FontUtilities scaling. trbProgress.Maximum of 100
        /// is the scale that all position arithmetic above divides by.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayerRecorder));
            this.trbProgress = new System.Windows.Forms.TrackBar();
            this.butInterrupt = new System.Windows.Forms.Button();
            this.lblTotalTime = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.picRecording = new System.Windows.Forms.PictureBox();
            this.trkVolume = new System.Windows.Forms.TrackBar();
            this.butGoBackward = new OpenNETCF.Windows.Forms.Button2();
            this.butGoBegin = new OpenNETCF.Windows.Forms.Button2();
            this.butGoEnd = new OpenNETCF.Windows.Forms.Button2();
            this.butGoForward = new OpenNETCF.Windows.Forms.Button2();
            this.butPause = new OpenNETCF.Windows.Forms.Button2();
            this.butPlay = new OpenNETCF.Windows.Forms.Button2();
            this.butRecord = new OpenNETCF.Windows.Forms.Button2();
            this.btnVolumn = new OpenNETCF.Windows.Forms.Button2();
            this.SuspendLayout();
            // 
            // trbProgress
            // 
            this.trbProgress.LargeChange = 1;
            this.trbProgress.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(14), FontUtilities.resizeHeight_X(53));
            this.trbProgress.Maximum = 100;
            this.trbProgress.Name = "trbProgress";
            this.trbProgress.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(196), FontUtilities.resizeHeight_X(45));
            this.trbProgress.TabIndex = 14;
            this.trbProgress.ValueChanged += new System.EventHandler(this.trbProgress_ValueChanged);
            // 
            // butInterrupt
            // 
            this.butInterrupt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold);
            this.butInterrupt.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(38), FontUtilities.resizeHeight_X(169));
            this.butInterrupt.Name = "butInterrupt";
            this.butInterrupt.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(68), FontUtilities.resizeHeight_X(24));
            this.butInterrupt.TabIndex = 13;
            this.butInterrupt.Text = "Suspend";
            this.butInterrupt.Click += new System.EventHandler(this.butInterrupt_Click);
            // 
            // lblTotalTime
            // 
            this.lblTotalTime.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(172), FontUtilities.resizeHeight_X(72));
            this.lblTotalTime.Name = "lblTotalTime";
            this.lblTotalTime.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(52), FontUtilities.resizeHeight_X(20));
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(22), FontUtilities.resizeHeight_X(29));
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(128), FontUtilities.resizeHeight_X(20));
            this.label1.Text = "Total Recording Time:";
            // 
            // picRecording
            // 
            this.picRecording.Image = ((System.Drawing.Image)(resources.GetObject("picRecording.Image")));
            this.picRecording.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(162), FontUtilities.resizeHeight_X(25));
            this.picRecording.Name = "picRecording";
            this.picRecording.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(20), FontUtilities.resizeHeight_X(24));
            this.picRecording.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picRecording.Visible = false;
            // 
            // trkVolume
            // 
            this.trkVolume.LargeChange = 1;
            this.trkVolume.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(172), FontUtilities.resizeHeight_X(123));
            this.trkVolume.Maximum = 65536;
            this.trkVolume.Name = "trkVolume";
            this.trkVolume.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trkVolume.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(45), FontUtilities.resizeHeight_X(40));
            this.trkVolume.TabIndex = 9;
            this.trkVolume.Visible = false;
            this.trkVolume.ValueChanged += new System.EventHandler(this.trkVolume_ValueChanged);
            // 
            // butGoBackward
            // 
            this.butGoBackward.BackColor = System.Drawing.SystemColors.ControlLight;
            this.butGoBackward.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("butGoBackward.BackgroundImage")));
            this.butGoBackward.BorderColor = System.Drawing.Color.Silver;
            this.butGoBackward.DisabledBackColor = System.Drawing.SystemColors.ControlLight;
            this.butGoBackward.DisabledBackgroundImage = ((System.Drawing.Image)(resources.GetObject("butGoBackward.DisabledBackgroundImage")));
            this.butGoBackward.ForeColor = System.Drawing.SystemColors.ControlText;
            this.butGoBackward.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(48), FontUtilities.resizeHeight_X(89));
            this.butGoBackward.Name = "butGoBackward";
            this.butGoBackward.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(24), FontUtilities.resizeHeight_X(20));
            this.butGoBackward.TabIndex = 8;
            this.butGoBackward.Click += new System.EventHandler(this.butGoBackward_Click);
            // 
            // butGoBegin
            // 
            this.butGoBegin.BackColor = System.Drawing.SystemColors.ControlLight;
            this.butGoBegin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("butGoBegin.BackgroundImage")));
            this.butGoBegin.BorderColor = System.Drawing.Color.Silver;
            this.butGoBegin.DisabledBackgroundImage = ((System.Drawing.Image)(resources.GetObject("butGoBegin.DisabledBackgroundImage")));
            this.butGoBegin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.butGoBegin.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(22), FontUtilities.resizeHeight_X(89));
            this.butGoBegin.Name = "butGoBegin";
            this.butGoBegin.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(24), FontUtilities.resizeHeight_X(20));
            this.butGoBegin.TabIndex = 7;
            this.butGoBegin.TransparentImage = false;
            this.butGoBegin.Click += new System.EventHandler(this.butGoBegin_Click);
            // 
            // butGoEnd
            // 
            this.butGoEnd.BackColor = System.Drawing.SystemColors.ControlLight;
            this.butGoEnd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("butGoEnd.BackgroundImage")));
            this.butGoEnd.BorderColor = System.Drawing.Color.Silver;
            this.butGoEnd.DisabledBackgroundImage = ((System.Drawing.Image)(resources.GetObject("butGoEnd.DisabledBackgroundImage")));
            this.butGoEnd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.butGoEnd.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(182), FontUtilities.resizeHeight_X(89));
            this.butGoEnd.Name = "butGoEnd";
            this.butGoEnd.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(24), FontUtilities.resizeHeight_X(20));
            this.butGoEnd.TabIndex = 5;
            this.butGoEnd.Click += new System.EventHandler(this.butGoEnd_Click);
            // 
            // butGoForward
            // 
            this.butGoForward.BackColor = System.Drawing.SystemColors.ControlLight;
            this.butGoForward.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("butGoForward.BackgroundImage")));
            this.butGoForward.BorderColor = System.Drawing.Color.Silver;
            this.butGoForward.DisabledBackgroundImage = ((System.Drawing.Image)(resources.GetObject("butGoForward.DisabledBackgroundImage")));
            this.butGoForward.ForeColor = System.Drawing.SystemColors.ControlText;
            this.butGoForward.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(152), FontUtilities.resizeHeight_X(89));
            this.butGoForward.Name = "butGoForward";
            this.butGoForward.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(24), FontUtilities.resizeHeight_X(20));
            this.butGoForward.TabIndex = 6;
            this.butGoForward.Click += new System.EventHandler(this.butGoForward_Click);
            // 
            // butPause
            // 
            this.butPause.BackColor = System.Drawing.SystemColors.ControlLight;
            this.butPause.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("butPause.BackgroundImage")));
            this.butPause.BorderColor = System.Drawing.Color.Silver;
            this.butPause.DisabledBackgroundImage = ((System.Drawing.Image)(resources.GetObject("butPause.DisabledBackgroundImage")));
            this.butPause.ForeColor = System.Drawing.SystemColors.ControlText;
            this.butPause.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(126), FontUtilities.resizeHeight_X(89));
            this.butPause.Name = "butPause";
            this.butPause.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(24), FontUtilities.resizeHeight_X(20));
            this.butPause.TabIndex = 4;
            this.butPause.Click += new System.EventHandler(this.butPause_Click);
            // 
            // butPlay
            // 
            this.butPlay.BackColor = System.Drawing.SystemColors.ControlLight;
            this.butPlay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("butPlay.BackgroundImage")));
            this.butPlay.BorderColor = System.Drawing.Color.Silver;
            this.butPlay.DisabledBackgroundImage = ((System.Drawing.Image)(resources.GetObject("butPlay.DisabledBackgroundImage")));
            this.butPlay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.butPlay.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(100), FontUtilities.resizeHeight_X(89));
            this.butPlay.Name = "butPlay";
            this.butPlay.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(24), FontUtilities.resizeHeight_X(20));
            this.butPlay.TabIndex = 3;
            this.butPlay.Click += new System.EventHandler(this.butPlay_Click);
            // 
            // butRecord
            // 
            this.butRecord.BackColor = System.Drawing.SystemColors.ControlLight;
            this.butRecord.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("butRecord.BackgroundImage")));
            this.butRecord.BorderColor = System.Drawing.Color.Silver;
            this.butRecord.DisabledBackgroundImage = ((System.Drawing.Image)(resources.GetObject("butRecord.DisabledBackgroundImage")));
            this.butRecord.ForeColor = System.Drawing.SystemColors.ControlText;
            this.butRecord.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(74), FontUtilities.resizeHeight_X(89));
            this.butRecord.Name = "butRecord";
            this.butRecord.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(24), FontUtilities.resizeHeight_X(20));
            this.butRecord.TabIndex = 2;
            this.butRecord.Click += new System.EventHandler(this.butRecord_Click);
            // 
            // btnVolumn
            // 
            this.btnVolumn.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnVolumn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnVolumn.Location = new System.Drawing.Point(FontUtilities.resizeWidth_X(172), FontUtilities.resizeHeight_X(169));
            this.btnVolumn.Name = "btnVolumn";
            this.btnVolumn.Size = new System.Drawing.Size(FontUtilities.resizeWidth_X(24), FontUtilities.resizeHeight_X(20));
            this.btnVolumn.TabIndex = 1;
            this.btnVolumn.Visible = false;
            this.btnVolumn.Click += new System.EventHandler(this.btnVolumn_Click);
            // 
            // PlayerRecorder
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(FontUtilities.resizeWidth_X(230), FontUtilities.resizeHeight_X(270));
            this.ControlBox = false;
            this.Controls.Add(this.btnVolumn);
            this.Controls.Add(this.butRecord);
            this.Controls.Add(this.butPlay);
            this.Controls.Add(this.butPause);
            this.Controls.Add(this.butGoEnd);
            this.Controls.Add(this.butGoForward);
            this.Controls.Add(this.butGoBegin);
            this.Controls.Add(this.butGoBackward);
            this.Controls.Add(this.trkVolume);
            this.Controls.Add(this.picRecording);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblTotalTime);
            this.Controls.Add(this.butInterrupt);
            this.Controls.Add(this.trbProgress);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VoiceNoteRecord";
            this.Text = "Recording";
            this.Load += new System.EventHandler(this.VoiceNote_Load);
            this.ResumeLayout(false);

        }
	}
}
