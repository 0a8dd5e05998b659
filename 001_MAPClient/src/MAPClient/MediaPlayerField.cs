/*
 * Provides a screen field for voice recordings: the audio bytes are kept in data, and a text
 * control shows a status word. Mouse-down on the text control goes through EventHook to
 * handleClick, which first offers the click menu and otherwise opens a PlayerRecorder dialog. The
 * menu actions open the dialog in play, record or append mode. Dialog results go through setValue,
 * which updates both data and the status text. Colour, focus and change-listener calls are
 * forwarded to the inner editField.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
	/**
	 *
	 * MediaPlayerField is a component of data entry screens.  it is a servent type1 screen field

	 * It implements all the talk between the screen and the data
	 * managed in the component (backend) code.
	 *
	 */
	public class MediaPlayerField : HorizontalBorderLayoutManager, ScreenFieldInterface, RowChangeListenerInterface
	{
		/// <summary>
		/// Holds the most recently opened dialog. Each play, record, append or click replaces it.
		/// </summary>
		private PlayerRecorder player;
		/// <summary>
		/// Holds the current recording, where null means none. setValue keeps it in sync with the
		/// status text.
		/// </summary>
		private byte[] data;
		private FixedWidthField editField;
		private Size holdSize;
		private EventHook eventHook;

		public static MediaPlayerField Create(mapField mapfield, mapFieldType type, ScreenInterface bravinixScreen, int containerWidth)
		{
			MediaPlayerField newfield = new MediaPlayerField(mapfield, bravinixScreen, containerWidth);
			return newfield;
		}

		public MediaPlayerField(mapField mapfield, ScreenInterface bravinixScreen, int containerWidth): base(mapfield, bravinixScreen, containerWidth)
		{
			String data = mapfield.value;

			short rpad = (short)0;

			// The status text starts as mapfield.value, with a right padding of 0.
			editField = new FixedWidthField(this, data,  0, rpad, Font, false);

			// Taps on the text control are routed to handleClick, which opens the click menu or the player.
			eventHook = new EventHook(editField.Control);

			eventHook.MouseDown += new MouseEventHandler(handleClick);

			Controls.Add(editField.Control);

			setLabel(mapfield.title,  mapfield.visible, mapfield.titlewidth_int, Font);

			editField.BorderStyle = mapfield.border? BorderStyle.FixedSingle : BorderStyle.None;
			editField.Left = mapfield.titlewidth_int + MapGlobal.fieldPadding;
			editField.Enabled = mapfield.focusable;

			labelField.TextAlign = ContentAlignment.TopRight;
			// The edit control's width is the field width less the label width.
			editField.Width = mapfield.getWidth(containerWidth) - labelField.Width;
			labelField.Top = FontUtilities.resizeHeight_X(2);

			if(!mapfield.border)
			{
				// The Height setter below passes this value through calculateHeight, so the stored
				// height can differ from the sum.
				this.Height = editField.Height + FontUtilities.resizeHeight_X(6);
			}
			else
			{
				this.Height = editField.Height;

			}
			this.Width = mapfield.getWidth(containerWidth);

			// Focus given to the container is forwarded to the inner text control.
			this.GotFocus += new EventHandler(OnGotFocusEvent);
		}

		protected void OnGotFocusEvent(object sender, EventArgs e)
		{
			editField.setFocus();
		}

		public override void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener)
		{
			if(holdSize != Size.Empty)
			{
				this.Size = holdSize;
			}
			mgr.Add(this);
			associatedManager = mgr;
			// The focus listener is attached to the inner control, which is the control that
			// actually receives focus.
			editField.GotFocus += focusListener;
			setChangeListener(changelistener);
		}

		public override void setChangeListener(EventHandler listener)
		{
			if (listener != null)
			{
				// Status text changes fire this listener, including those from setValue and the
				// "play"/"record"/"append" labels set by the menu actions.
				editField.TextChanged += listener;
			}
		}

		public void menuDoPlay()
		{
			if (data != null)
			{
				editField.setText("play");
				player = new PlayerRecorder();
				player.Readonly = true;
				player.setVoiceData(data);
				player.ShowDialog();
			}
			else
			{
				MessageBox.Show("Nothing to play");
			}
		}

		public void menuDoRecord()
		{
			if (data != null)
			{
				DialogResult res = MessageBox.Show("Overwrite existing recording?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (res != DialogResult.Yes)
				{
					return;
				}
			}
			editField.setText("record");
			// The recorder gets no voice data, so recording starts empty. The result is stored
			// only when player.Changed is true.
			player = new PlayerRecorder();
			player.Readonly = false;
			player.ShowDialog();
			if (player.Changed)
			{
				setValue(player.getVoiceData());
			}
		}

		public void menuDoAppend()
		{
			if (data != null)
			{
				DialogResult res = MessageBox.Show("Appending existing recording?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (res != DialogResult.Yes)
				{
					return;
				}
			}
			editField.setText("append");
			player = new PlayerRecorder();
			player.Readonly = false;
			// The existing bytes are handed over so new audio is added to them. If the overwrite
			// prompt was skipped, data is null here.
			player.setVoiceData(data);
			player.ShowDialog();
			if (player.Changed)
			{
				setValue(player.getVoiceData());
			}
		}

		// this function is used to set the look of the fields based
		// on where the field is
		public override void setColors(mapColorsCType fieldcolors, mapColorsCType labelColor)
		{
			base.setColors(labelColor);
			editField.setColors(fieldcolors);
		}

		public override void setForeColor(mapColors color)
		{
			editField.setForeColor(color);
		}

		public override void setBackColor(mapColors color)
		{
			editField.setBackColor(color);
		}

		public override void setFocusColor(mapColors color)
		{
			editField.setFocusColor(color);
		}

		public override int getForeColor()
		{
			return editField.getForeColor();
		}

		public override int getBackColor()
		{
			return editField.getBackColor();
		}

		public String getText()
		{
			return editField.getFullText();
		}

		public override object getValue()
		{
			return data;
		}

		public override void setValue(object value)
		{
	        // Any non-string value is cast to byte[], and null passes as null. A string value
	        // stores an empty array, and its text then reads "Click to play". For example,
	        // setValue(null) leaves data null and shows "None" or "Click to record" depending on
	        // readOnly.
	        if (!(value is String))
            {
                data = (byte[])value;
            }
			else
			{
				data = new byte[] {};
			}

			if (value != null)
			{
				editField.setText("Click to play");
			}
			else
			{
                this.data = null;
				if (readOnly)
				{
					editField.setText("None");
				}
				else
				{
					editField.setText("Click to record");
				}
				this.data = null;
			}
		}

		// this function will blank out the field on the screen
		public override void resetField()
		{
			setValue(null);
		}

		
		private void handleClick(Object obj, MouseEventArgs args)
		{
			Logger.log("MP_navclick");
			ContextMenu menu = new ContextMenu();
			// The player opens directly only when there is no click menu to show.
			if (!(getClickMenu(menu, 0, 0) && BravinixMenuItem.doTheMenu(this, 0, 0, menu)))
			{
				// The editability is captured before the dialog, and changes are saved only when
				// the field was editable.
				bool recordFlag = !readOnly;
				player = new PlayerRecorder();
				player.Readonly = readOnly;
				player.setVoiceData(data);
				player.ShowDialog();
				if (player.Changed)
				{
					if (recordFlag)
					{
						setValue(player.getVoiceData());
					}
				}
			}
		}

		// set the height
		public new int Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				// The requested height is adjusted through calculateHeight against the inner
				// control.
				base.Height = calculateHeight(editField.Control, value);
			}
		}

		public override void setEditable(bool editable)
		{
			// readOnly only changes the status text and the player mode; editField.Enabled is not
			// touched here.
			readOnly = !editable;
		}

		public void onUndisplay()
		{
            if (currentRow != null)
            {
                // This stops further row change callbacks to this field.
                currentRow.removeListener(this);
            }
		}

        public override void RowFieldChanging(BravinixDataRow row, String fieldChanged, RowChangeListeners.ListenTypes type)
        {
            // Each row field change reloads the value from the row through the base setValue(row,
            // bool) overload.
            this.setValue(row, false);
        }


        public override void RowFieldsChangesComplete(BravinixDataRow row)
        {
            // Once a batch of row changes completes, the field list is told this field changed.
            getFieldList().processFieldChanged(this);
        }

        public void updateContainerWidth(int width, int height)
        {
            containerWidth = width;
            this.Width = getPreferredWidth();
            labelField.Width = mapfield.getTitleWidth(this.Width);
            editField.Left = labelField.Width;
            // Here the edit control starts at the label width with no fieldPadding, and its width
            // is reduced by a further 10.
            editField.Width = getPreferredWidth() - labelField.Width-10;
            this.Invalidate();
        }

        /// <summary>
        /// The explicit interface implementation forwards to the inherited setValidationString.
        /// </summary>
        void ScreenFieldInterface.setValidationString(String validation)
        {
            setValidationString(validation);
        }
	}
}
