/*
 * Shows a labelled number editor, built on FixedWidthField, that keeps only values which parse as
 * the field's type. Every text change goes through formatValue, which parses the text as an int
 * for integer fields and as a double for any other type, formats it and stores it in
 * lastValidValue. Text that fails to parse is replaced by that last good value. setValue and
 * resetField bring in outside values, and getValue returns the editor's full text. Row listeners,
 * colors and focus are passed between the screen and the inner editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class NumericEditField : HorizontalBorderLayoutManager, ScreenFieldInterface, RowChangeListenerInterface
    {
        public const int REAL = 0;
        public const int INTEGER = 1;

        /// <summary>
        /// Inner editor; text, colors, focus and key handling all go through it.
        /// </summary>
        private FixedWidthField editField;
        /// <summary>
        /// Format from the field definition, used with Double.ToString for real values; when it is
        /// null or empty, setValue writes the text unformatted.
        /// </summary>
        private string formatString;
        private mapFieldType fieldType;
        private Size holdSize;

        public static NumericEditField Create(mapField n, mapFieldType type, ScreenInterface bravinixScreen, int containerWidth)
        {
            return new NumericEditField(n, type, bravinixScreen, containerWidth);
        }

        /// <summary>
        /// Last text that parsed; it is returned whenever new text is empty or fails to parse.
        /// </summary>
        private string lastValidValue = "";
        /// <summary>
        /// Value restored by resetField; "0" when the field has none.
        /// </summary>
        private string initialValue;

        ///Integer or Float Field, String Used for info.
        private NumericEditField(mapField mapfield, mapFieldType type, ScreenInterface bravinixScreen, int containerWidth)
            : base(mapfield, bravinixScreen, containerWidth)
        {
            fieldType = type;
            // The field is read-only when it is marked so or when it cannot take focus.
            bool ReadOnly = mapfield.@readonly || !mapfield.focusable;
            this.editField = new FixedWidthField(this, "", 0, 0, Font, ReadOnly);
            initialValue = (mapfield.value == null) ? "0" : mapfield.value;
            int myWidth = mapfield.getWidth(containerWidth);
            int labelWidth = mapfield.getTitleWidth(myWidth);

            formatString = mapfield.format;
            // The label is created with titlewidth_int, while the editor is placed at labelWidth
            // from getTitleWidth. labelField.Width is then set to labelWidth, so the editor starts
            // right after the label.
            setLabel(mapfield.title, mapfield.visible, mapfield.titlewidth_int, Font);
            this.editField.Left = labelWidth;
            labelField.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            labelField.Width = labelWidth;
            this.editField.Tag = this;
            this.editField.Width = myWidth - labelWidth - 10;
            this.editField.BorderStyle = mapfield.border?BorderStyle.FixedSingle:BorderStyle.None;
            
            this.Controls.Add(this.editField.Control);

            border = new BorderField(editField.Control.Height);
            this.Controls.Add(border);
            border.Location = new Point(editField.Control.Right, 0);
            labelField.Top = FontUtilities.resizeHeight_X(2);
            // An editable field without a border gets FontUtilities.resizeHeight_X(6) of extra
            // height; bordered or read-only fields match the editor's height.
            if (!mapfield.border && !ReadOnly)
            {
                this.Height = this.editField.Height + FontUtilities.resizeHeight_X(6);
            }
            else
            {
                this.Height = this.editField.Height;
            }
            this.editField.TextChanged += new System.EventHandler(OnTextChanged);
            Width = myWidth;
            //Have to do a custom one here because the editbox need the focus to scroll left the
            // contents and that's not allowed in a contextmenu.
            editField.Control.ContextMenu = new ContextMenu();
            editField.Control.ContextMenu.Popup += new EventHandler(this.contextmenu_Popup);
            editField.Control.Click += new EventHandler(Control_Click);
            // Focus on the field is passed on to the inner editor.
            this.GotFocus += new EventHandler(OnGotFocusEvent);
        }

        protected void OnGotFocusEvent(object sender, EventArgs e)
        {
            editField.setFocus();
        }

        /// <summary>
        /// Adds the field to the manager
        /// </summary>
        /// <param name="mgr">Field manager</param>
        /// <param name="changelistener">Changelistener if desired</param>
        /// <param name="focusListener">The focus listener handler</param>
        override public void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener)
        {
            if (holdSize != Size.Empty)
            {
                this.Size = holdSize;
            }
            mgr.Add(this);
            associatedManager = mgr;
            // The manager's focus listener goes on the editor, because that is where focus lands
            // after OnGotFocusEvent.
            editField.GotFocus += focusListener;       
             setChangeListener(changelistener);
        }

        public override void setChangeListener(EventHandler listener)
        {

            if (listener != null)
            {
                // Null listeners are skipped; otherwise the listener sees every text change,
                // including the rewrite done by OnTextChanged.
                editField.TextChanged += listener;
            }

        }

        public override void setColors(mapColorsCType fieldcolors, mapColorsCType labelColor)
        {
            base.setColors(labelColor);
            editField.setColors(fieldcolors);
        }

        public override void setForeColor(mapColors color)
        {
            editField.setForeColor(color);
            this.Invalidate();
        }

        public override void setBackColor(mapColors color)
        {
            editField.setBackColor(color);
            this.Invalidate();
        }
        public override void setFocusColor(mapColors color)
        {
            editField.setFocusColor(color);
            this.Invalidate();
        }

        public string getText()
        {
            return editField.getFullText();
        }

        public override object getValue()
        {
            return editField.getFullText();
        }

        public override void setValue(Object value)
        {
            string s = (value == null) ? "" : value.ToString();
            try
            {
                // With no format or empty input, the text goes through setText and formatValue.
                // Otherwise it is parsed as a double and written with the format, so "2.5" with
                // "0.00" becomes "2.50", and lastValidValue is left unchanged.
                if (formatString == null || formatString == "" || s == "")
                {
                    setText(s);
                }
                else
                {
                    double d = Double.Parse(s);
                    string str = d.ToString(formatString);
                    editField.setText(str);
                }
                // Reached only when nothing threw; after a parse error the value is logged and the
                // field list is not told.
                getFieldList().processFieldChanged(this);
            }
            catch (Exception ex)
            {
                Logger.log("value = " + value, ex);
            }

        }

        override public void resetField()
        {
            // lastValidValue is cleared first, so an initialValue that does not parse leaves the
            // field empty instead of showing the old entry.
            lastValidValue = "";
            setText(initialValue);
        }

        public override void setEditable(bool editable)
        {
            editField.ReadOnly = !editable;
        }

        public void setText(string text)
        {
            editField.setText(formatValue(text));
        }

        /// <summary>
        /// For an integer field, "42" gives "42", while "4.5" fails int.Parse and the previous
        /// lastValidValue is returned. A real field with format "0.0" turns "3.14" into "3.1".
        /// Parsing follows the current culture.
        /// </summary>
        protected string formatValue(string pureValue)
        {
            try
            {
                if (pureValue == null || pureValue == "")
                {
                    return lastValidValue;
                }
                else if (fieldType == mapFieldType.integer)
                {
                    int i = int.Parse(pureValue);
                    lastValidValue = i.ToString();
                }
                else
                {
                    double d = Double.Parse(pureValue);
                    lastValidValue = d.ToString(formatString);
                }
            }
            catch (Exception)
            {
            }
            return lastValidValue;
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            if (this.editField != null)
            {
                // Every edit is parsed and rewritten, so text that is not a number is replaced by
                // the last valid value before the base TextChanged event is raised.
                this.setText(this.editField.Text);
            }
            base.OnTextChanged(e);
        }

        public int Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = calculateHeight(editField.Control, value);
            }
        }

        public bool handleKeyDown(object sender, KeyEventArgs e)
        {
            // Passes only the key code, with two true flags, to the editor.
            return editField.handleKeyDown(e.KeyCode, true, true);
        }

        public void onUndisplay()
        {
            if (currentRow != null)
            {
                // Detaches from the current row when the field leaves the screen; when no row is
                // attached, nothing is needed.
                currentRow.removeListener(this);
            }
        }

        public override void RowFieldChanging(BravinixDataRow row,
               string fieldChanged, RowChangeListeners.ListenTypes type)
        {
            // Reloads from the row through the two-argument setValue; the field name and listen
            // type are not used.
            setValue(row, false);
        }

        public override void RowFieldsChangesComplete(BravinixDataRow row)
        {            
             getFieldList().processFieldChanged(this);
        }

        private void Control_Click(object sender, EventArgs e)
        {
            // A new menu is built on each click and filled by getClickMenu at position 0, 0.
            ContextMenu rightclickmenu = new ContextMenu();
            getClickMenu(rightclickmenu, 0, 0);
        }

        public void updateContainerWidth(int width, int height)
        {
            // Repeats the constructor's split: the label width comes from getTitleWidth, the
            // editor follows it, and 10 is left for the border. The height argument is not used.
            this.containerWidth = width;
            this.Width = getPreferredWidth();
            labelField.Width = mapfield.getTitleWidth(this.Width);            
            editField.Left = labelField.Width;
            editField.Width = getPreferredWidth() - labelField.Width - 10;
            this.Invalidate();
        }

        void ScreenFieldInterface.setValidationString(string validationstring)
        {
            setValidationString(validationstring);
        }
    }
}
