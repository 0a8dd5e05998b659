/*
 * Wraps a DateTimePicker that fills the control and always runs in Custom format, so setFormat
 * alone chooses the pattern. Each change of the picker's value copies the picker's text into this
 * control's Text. The notify flag gates whether TextChanged is raised, and setPresentDate clears
 * it only for one update. Focus on the picker tints it with FocusColor and forwards the event as
 * this control's GotFocus; losing focus restores the control's BackColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MAPClient
{
    /// <summary>
    /// The date/time editor of DateEditField: a picker showing PresentDateTime in the format named
    /// by DateFormat (FormatText for Custom). A change of the date shows as TextChanged, which is
    /// what the screen listens to; setPresentDate(.., false) changes it without telling.
    /// </summary>
    public class DateUserControl : UserControl
    {
        private DateTimePicker picker;
        private DateTimeFormat dateFormat = DateTimeFormat.Long;
        private string formatText = "";
        private Color focusColor;
        /// <summary>
        /// True by default, so user edits raise TextChanged.
        /// </summary>
        private bool notify = true;

        public DateUserControl()
        {
            picker = new DateTimePicker();
            // Custom mode lets CustomFormat govern the display for every DateFormat, not only
            // Custom.
            picker.Format = DateTimePickerFormat.Custom;
            picker.Dock = DockStyle.Fill;
            picker.ValueChanged += new EventHandler(picker_ValueChanged);
            picker.GotFocus += new EventHandler(picker_GotFocus);
            picker.LostFocus += new EventHandler(picker_LostFocus);
            Controls.Add(picker);
            setFormat();
        }

        public DateTime PresentDateTime
        {
            get { return picker.Value; }
            set { setPresentDate(value, true); }
        }

        public void setPresentDate(DateTime date, bool notify)
        {
            this.notify = notify;
            try
            {
                picker.Value = date;
                // Copying the text here as well keeps Text current when the new date equals the
                // old one, because setting an equal Value raises no ValueChanged.
                Text = picker.Text;
            }
            finally
            {
                // Restored in finally, so a failed silent update (such as a date outside the
                // picker's range) does not mute later changes.
                this.notify = true;
            }
        }

        public DateTimeFormat DateFormat
        {
            get { return dateFormat; }
            set
            {
                dateFormat = value;
                // The pattern applies at once to the picker, but this control's Text keeps the old
                // formatting until the next value change.
                setFormat();
            }
        }

        public string FormatText
        {
            get { return formatText; }
            set
            {
                formatText = value;
                setFormat();
            }
        }

        public bool Border
        {
            get { return BorderStyle != BorderStyle.None; }
            set { BorderStyle = (value ? BorderStyle.FixedSingle : BorderStyle.None); }
        }

        public Color FocusColor
        {
            get { return focusColor; }
            set { focusColor = value; }
        }

        public Color CalenderBackColor
        {
            get { return picker.CalendarMonthBackground; }
            set { picker.CalendarMonthBackground = value; }
        }

        public Color CalenderFocusColor
        {
            get { return picker.CalendarTitleBackColor; }
            set { picker.CalendarTitleBackColor = value; }
        }

        public Color CalenderForegroundColor
        {
            get { return picker.CalendarForeColor; }
            set { picker.CalendarForeColor = value; }
        }

        private void setFormat()
        {
            // Custom with an empty FormatText falls back to the dictionary's pattern for Custom.
            if (dateFormat == DateTimeFormat.Custom && !String.IsNullOrEmpty(formatText))
            {
                picker.CustomFormat = formatText;
            }
            else
            {
                picker.CustomFormat = DateTimeFormatDictionary.getFormat(dateFormat);
            }
            // Time shows an up-down spinner instead of the calendar drop-down; every other format
            // turns it off.
            picker.ShowUpDown = (dateFormat == DateTimeFormat.Time);
        }

        private void picker_ValueChanged(object sender, EventArgs e)
        {
            Text = picker.Text;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (notify)
            {
                base.OnTextChanged(e);
            }
        }

        private void picker_GotFocus(object sender, EventArgs e)
        {
            // The default Color.Empty leaves the picker's colour unchanged on focus.
            if (!focusColor.IsEmpty)
            {
                picker.BackColor = focusColor;
            }
            // Raises this control's own GotFocus, so listeners attached to the control rather than
            // to the picker are told.
            OnGotFocus(e);
        }

        private void picker_LostFocus(object sender, EventArgs e)
        {
            // Restores this control's BackColor, not whatever colour the picker had before focus.
            picker.BackColor = BackColor;
        }
    }
}
