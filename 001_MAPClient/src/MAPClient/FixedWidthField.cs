/*
 * Shows one text field of a map form as either an editable BravinixTextBox or a read-only
 * FixedWidthLabelField, and forwards layout, color, text and event members to whichever of the two
 * is present. The constructor picks the control from readOnly and then calls setText, which keeps
 * the whole text in strFullText while the box may show only MaxLength characters. Setting ReadOnly
 * swaps the controls inside the owning HorizontalBorderLayoutManager, copying position, colors and
 * text and attaching the recorded TextChanged and GotFocus handlers to the new control.
 * getForeColor, getBackColor and setFocusColor work on the colors stored by setColors, and
 * LineHeight should be set before setMultipleLine because heights are computed from it.
 */
namespace MAPClient
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using Bravinix.ProjectObjectModel;


    /// <summary>
    /// Wraps either an editable BravinixTextBox or a read-only FixedWidthLabelField, never both at
    /// once after a switch. Every member picks the target by testing editableTextBox for null.
    /// </summary>
    public class FixedWidthField
    {
        /**
	 * Filters only digits chars and length to 3 chars (for aera code)
	 */
        public const short FILTER_STRING = 0;
        /**
         * Filters only digits chars 
         */
        public const short FILTER_PHONE = 1;
        /**
         * Filters any character that's not email valid
         */
        public const short FILTER_EMAIL = 2;

        /**
         * Length of aera code of phones
         */
        public const short AERA_CODE_LEN = 3;
        /**
         * Char that separates aera code from phone digits
         */
        public const char AERA_CODE_SEPERATOR = '-';

        /// <summary>
        /// Whole text from the last setText call, kept because the box may show only its first
        /// MaxLength characters; getFullText compares the box against it.
        /// </summary>
        private String strFullText;

        /// <summary>
        /// Last value given to HorizontalTextAlign; it reaches the box only if a box exists at the
        /// moment it is set.
        /// </summary>
        private HorizontalAlignment horzAlign;
        /// <summary>
        /// The constructor creates only one of these two, and the ReadOnly setter nulls the old one
        /// after a swap.
        /// </summary>
        private BravinixTextBox editableTextBox;
        private FixedWidthLabelField nonEditable;
        /// <summary>
        /// Pixel height of one text line; setMultipleLine multiplies it by showLines, so while it
        /// is still 0 that call gives a zero height. For example, 16 with 3 lines gives 48.
        /// </summary>
        private int lineHeight;
        /// <summary>
        /// Kept so that a box recreated by the ReadOnly setter gets the same length limit; 0 means
        /// no limit is set on the box.
        /// </summary>
        private int maxNumChars;
        /// <summary>
        /// Owning layout manager: it supplies the focus handler for new boxes, the label position,
        /// the height calculation and the Controls collection used in the swap.
        /// </summary>
        private HorizontalBorderLayoutManager control;

        /// <summary>
        /// Set only by setColors; the ReadOnly setter passes it to a recreated box and
        /// setFocusColor writes the focus color into it.
        /// </summary>
        private mapColorsCType colors;

        /// <summary>
        /// Last value given to ContentTextAlign, TopLeft until set; it reaches the label only if a
        /// label exists at the moment it is set.
        /// </summary>
        private ContentAlignment contAlig = ContentAlignment.TopLeft;

        /**
         * Container for all the attached event handlers 
         */
        private List<EventHandler> textChangedEventHandlers = new List<EventHandler>();
        /// <summary>
        /// Handlers added through GotFocus, attached again to a box recreated by the ReadOnly
        /// setter; a label never gets them.
        /// </summary>
        private List<EventHandler> gotFocusEventHandlers = new List<EventHandler>();
        private List<EventHandler> onClickHandlers = new List<EventHandler>();

        /// <summary>
        /// multipleLine and showLines are remembered so that a recreated box can be given the same
        /// layout through setMultipleLine.
        /// </summary>
        private Boolean multipleLine;
        private short showLines;

        /// <summary>
        /// Only the box has a context menu: with a label the getter returns null and the setter
        /// does nothing.
        /// </summary>
        public ContextMenu ContextMenu
        {
            get
            {
                if (editableTextBox != null)
                    return editableTextBox.ContextMenu;
                return null;
            }
            set
            {
                if (editableTextBox != null)
                    editableTextBox.ContextMenu = value;
            }
        }

        /// <summary>
        /// Attaches straight to the current box without recording the handler, so it does not
        /// follow a swap, and nothing is attached while a label is shown.
        /// </summary>
        public event EventHandler LocationChanged
        {
            add
            {
                if (editableTextBox != null)
                {
                    editableTextBox.LocationChanged += value;
                }
            }
            remove
            {
                if (editableTextBox != null)
                {
                    editableTextBox.LocationChanged -= value;
                }
            }
        }

        public int LineHeight
        {
            get
            {
                return this.lineHeight;
            }
            set
            {
                this.lineHeight = value;
            }
        }

        /// <summary>
        /// Creates the box or the label from readOnly before calling setText, so MaxLength already
        /// limits the initial value.
        /// </summary>
        public FixedWidthField(HorizontalBorderLayoutManager control, String initialValue, int maxNumChars, short style, Font font, Boolean readOnly)
        {

            this.control = control;
            this.maxNumChars = maxNumChars;

            if (!readOnly)
                createTextBox(font, maxNumChars);
            else
                createLabel(font);

            setText(initialValue);
        }

        /**
         * Create a text box
         */
        private void createTextBox(Font font, int maxNumChars)
        {
            editableTextBox = new BravinixTextBox(font);

            // With 0 the box keeps its own default MaxLength.
            if (maxNumChars != 0)
                editableTextBox.MaxLength = maxNumChars;

            // Every box made here, including one recreated by the ReadOnly setter, reports focus
            // to the layout manager.
            editableTextBox.GotFocus += control.gotFocusActionsHandler;
        }

        private void createLabel(Font font)
        {
            // Used both by the constructor and by the swap to read-only, so both kinds of label
            // get the same padding.
            this.nonEditable = new FixedWidthLabelField(font);
            nonEditable.InsideTopPadding = FontUtilities.resizeHeight_X(3);


        }

        /// <summary>
        /// The wrapper is not itself a Control; this is the object to add to a container, the box
        /// itself or the label's own control.
        /// </summary>
        public Control Control
        {
            get
            {
                if (editableTextBox != null)
                    return editableTextBox;
                else
                    return nonEditable.Control;
            }
        }

        /// <summary>
        /// Stores the whole color set first, so the getters and setFocusColor can read it, then
        /// applies the fore and back colors through the setters, which handle both kinds of
        /// control.
        /// </summary>
        public void setColors(Bravinix.ProjectObjectModel.mapColorsCType colors)
        {
            this.colors = colors;
            if (editableTextBox != null)
            {
                editableTextBox.setColors(colors);
            }
            setForeColor(colors.ForeColor);
            setBackColor(colors.BackColor);
        }

        /// <summary>
        /// The box converts the map color itself; the label needs a System.Drawing color from
        /// mapColorConvert. Invalidate makes the new color paint at once.
        /// </summary>
        public void setForeColor(Bravinix.ProjectObjectModel.mapColors color)
        {
            if (editableTextBox != null)
            {
                editableTextBox.setForeColor(color);
                editableTextBox.Invalidate();
            }
            else
            {
                nonEditable.ForeColor = mapColorConvert.mapColorToColor(color);
                nonEditable.Invalidate();
            }
        }

        public void setBackColor(Bravinix.ProjectObjectModel.mapColors color)
        {
            if (editableTextBox != null)
            {
                // The color goes both to the box's unfocused color and to BackColor, so it shows
                // now and not only after focus changes.
                editableTextBox.setUnfocusColor(color);
                editableTextBox.BackColor = mapColorConvert.mapColorToColor(color);
                editableTextBox.Invalidate();
            }
            else
            {
                nonEditable.BackColor = mapColorConvert.mapColorToColor(color);
                nonEditable.Invalidate();
            }
        }

        public void setFocusColor(Bravinix.ProjectObjectModel.mapColors color)
        {
            // Written into the stored set even while a label is shown, so a box recreated later
            // through setColors(colors) gets this focus color.
            colors.focuscolor = color;
            if (editableTextBox != null)
            {
                editableTextBox.setFocusColor(color);
                editableTextBox.Invalidate();
            }
        }

        /// <summary>
        /// Reads the stored color set, not the control, so after setForeColor or setBackColor alone
        /// these getters still return the colors from setColors, as ARGB ints.
        /// </summary>
        public int getForeColor()
        {
            return mapColorConvert.mapColorToColor(this.colors.forecolor).ToArgb();
        }

        public int getBackColor()
        {
            return mapColorConvert.mapColorToColor(this.colors.backcolor).ToArgb();
        }

        /// <summary>
        /// Applies only to a box, and the ReadOnly swap does not copy it to a recreated box.
        /// </summary>
        public void setPasswordChar(Char passwordChar)
        {
            if (editableTextBox != null)
            {
                editableTextBox.PasswordChar = passwordChar;
                editableTextBox.Invalidate();
            }
        }

        /**
         * Put a certain text in the field, cut to the max number of chars
         * of the text box
         */
        public void setText(Object Text)
        {
            // A null value is stored as an empty string; any other object is stored by its
            // ToString.
            if (Text != null)
                strFullText = Text.ToString();
            else
                strFullText = "";

            String chopedText = strFullText;

            //Textbox type
            if (editableTextBox != null)
            {
                //Cuts the extra chars
                if (strFullText.Length > editableTextBox.MaxLength)
                {
                    // For example, with MaxLength 5, "ABCDEFGH" shows as "ABCDE" while strFullText
                    // keeps all 8 characters.
                    chopedText = strFullText.Substring(0, editableTextBox.MaxLength);
                }

                editableTextBox.Text = chopedText;
            }
            //Label type
            else
            {
                // A label has no length limit and shows the whole text.
                nonEditable.Text = chopedText;
            }
        }

        /// <summary>
        /// Returns strFullText only when the box still holds exactly its cut prefix. With MaxLength
        /// 5 and full text "ABCDEFGH", a box showing "ABCDE" gives "ABCDEFGH", but after the user
        /// edits it to "ABCDX" the result is "ABCDX". A label returns its own text.
        /// </summary>
        public String getFullText()
        {
            // The box shows strFullText cut to MaxLength until the user or Text changes it.
            if (editableTextBox != null && strFullText.Length > editableTextBox.MaxLength
                && Text == strFullText.Substring(0, editableTextBox.MaxLength))
                return strFullText;
            return Text;
        }

        /// <summary>
        /// A multiline box gets word wrap and a vertical scroll bar, a single-line one neither;
        /// both kinds get a height of showLines times lineHeight.
        /// </summary>
        public void setMultipleLine(Boolean multipleLine, short showLines)
        {
            this.multipleLine = multipleLine;
            this.showLines = showLines;

            if (editableTextBox != null)
            {
                editableTextBox.Multiline = multipleLine;
                editableTextBox.WordWrap = multipleLine;
                if (multipleLine)
                    editableTextBox.ScrollBars = ScrollBars.Vertical;
                else
                    editableTextBox.ScrollBars = ScrollBars.None;

                editableTextBox.Height = showLines * this.lineHeight;
            }
            else
            {
                nonEditable.Height = showLines * this.lineHeight;

            }


        }

        /// <summary>
        /// Width and Height only forward to the current control; the int casts change nothing.
        /// </summary>
        public int Width
        {
            get
            {
                if (editableTextBox != null)
                {
                    return editableTextBox.Width;
                }
                else
                    return nonEditable.Width;
            }
            set
            {
                if (editableTextBox != null)
                {
                    editableTextBox.Width = (int)value;
                }
                else
                {
                    nonEditable.Width = (int)value;
                }
            }
        }

        public int Height
        {
            get
            {
                if (editableTextBox != null)
                {
                    return editableTextBox.Height;
                }
                else
                    return nonEditable.Height;
            }
            set
            {
                if (editableTextBox != null)
                {
                    editableTextBox.Height = value;
                }
                else
                {
                    nonEditable.Height = (int)value;
                }
            }
        }

        private Boolean isEmail(String strCheck)
        {
            Boolean valid = false;

            if (strCheck.Trim().Length > 0 && strCheck.IndexOf('@') > 0)
            {
                String[] emailParts = strCheck.Split('@');
                //L'@ e' stata trovata e non e' il primo char
                if (emailParts.Length == 2 &&
                    emailParts[1].ToString().IndexOf('.') > 0 &&
                    emailParts[1].ToString().IndexOf('.') < emailParts[1].Length - 1)
                {
                    valid = true;
                }
            }

            return valid;
        }

        /// <summary>
        /// True when the text is not blank and every char is a digit, except a '-' that is allowed
        /// only at index AERA_CODE_LEN. "555-1234" and "5551234" pass, "55-51234" fails.
        /// </summary>
        private Boolean isPhone(String strCheck)
        {
            Boolean valid = true;

            if (strCheck.Trim().Length > 0)
            {
                for (int count = 0; count < strCheck.Length; count++)
                {
                    if (!Char.IsDigit(strCheck[count]))
                    {
                        //Il carattere non e' valido se non e' il '-' (divide numero prefisso)
                        if (!(count == AERA_CODE_LEN && strCheck[count] == AERA_CODE_SEPERATOR))
                        {
                            valid = false;
                            break;
                        }
                    }
                }
            }
            else
                valid = false;

            return valid;
        }

        /// <summary>
        /// The value is kept even while a label is shown, but a label is aligned through
        /// ContentTextAlign instead.
        /// </summary>
        public HorizontalAlignment HorizontalTextAlign
        {
            get
            {
                return horzAlign;
            }
            set
            {
                if (editableTextBox != null)
                {
                    editableTextBox.TextAlign = value;
                }

                horzAlign = value;
            }
        }


        /// <summary>
        /// Unlike the other members, this one tests nonEditable, because only the label takes a
        /// ContentAlignment.
        /// </summary>
        public ContentAlignment ContentTextAlign
        {
            get
            {
                return contAlig;
            }
            set
            {
                if (nonEditable != null)
                {
                    nonEditable.TextAlign = value;
                }

                contAlig = value;
            }
        }

        /**
         * Add an handler to the change text event 
         */
        public event EventHandler TextChanged
        {
            // Records the handler for a later swap, then attaches it to whichever control is
            // current.
            add
            {
                textChangedEventHandlers.Add(value);
                if (editableTextBox != null)
                {
                    editableTextBox.TextChanged += value;
                }
                else
                {
                    this.nonEditable.TextChanged += value;
                }
            }
            remove
            {
                if (editableTextBox != null)
                {
                    editableTextBox.TextChanged -= value;
                }
                else
                {
                    this.nonEditable.TextChanged -= value;
                }
            }
        }

        /// <summary>
        /// Reads and writes the control directly, leaving strFullText as it is, which is why
        /// getFullText compares the box with it.
        /// </summary>
        public String Text
        {
            get
            {
                if (editableTextBox != null)
                {
                    return this.editableTextBox.Text;
                }
                else
                {
                    return this.nonEditable.Text;
                }

            }
            set
            {
                if (editableTextBox != null)
                    this.editableTextBox.Text = value;
                else
                    this.nonEditable.Text = value;
            }
        }

        /// <summary>
        /// Left, Top, Bottom, Enabled, Visible, BorderStyle, Tag and ClientRectangle all forward to
        /// whichever control exists, like Width and Height.
        /// </summary>
        public int Left
        {
            get
            {
                if (editableTextBox != null)
                    return editableTextBox.Left;
                else
                    return nonEditable.Left;
            }
            set
            {
                if (editableTextBox != null)
                    editableTextBox.Left = value;
                else
                    nonEditable.Left = value;
            }
        }

        public int Top
        {
            get
            {
                if (editableTextBox != null)
                    return editableTextBox.Top;
                else
                    return nonEditable.Top;
            }
            set
            {
                if (editableTextBox != null)
                    editableTextBox.Top = value;
                else
                    nonEditable.Top = value;
            }
        }


        public int Bottom
        {
            get
            {
                if (editableTextBox != null)
                    return editableTextBox.Bottom;
                else
                    return nonEditable.Bottom;
            }
        }

        public Boolean Enabled
        {
            get
            {
                if (editableTextBox != null)
                    return editableTextBox.Enabled;
                else
                    return nonEditable.Enabled;
            }
            set
            {
                if (editableTextBox != null)
                    editableTextBox.Enabled = value;
                else
                    nonEditable.Enabled = value;
            }
        }

        public Boolean Visible
        {
            get
            {
                if (editableTextBox != null)
                    return editableTextBox.Visible;
                else
                    return nonEditable.Visible;
            }
            set
            {
                if (editableTextBox != null)
                    editableTextBox.Visible = value;
                else
                    nonEditable.Visible = value;
            }
        }

        public BorderStyle BorderStyle
        {
            get
            {
                if (editableTextBox != null)
                    return editableTextBox.BorderStyle;
                else
                    return nonEditable.BorderStyle;
            }
            set
            {
                if (editableTextBox != null)
                    editableTextBox.BorderStyle = value;
                else
                    nonEditable.BorderStyle = value;
            }
        }

        /**
         * Add an handler to the got focus event 
         */
        public event EventHandler GotFocus
        {
            // Recorded even while a label is shown, so the handler is attached once a box is
            // created by the ReadOnly setter.
            add
            {
                gotFocusEventHandlers.Add(value);
                if (editableTextBox != null)
                {
                    editableTextBox.GotFocus += value;
                }
            }
            remove
            {
                if (editableTextBox != null)
                {
                    editableTextBox.GotFocus -= value;
                }
            }
        }

        public Object Tag
        {
            get
            {
                if (editableTextBox != null)
                    return editableTextBox.Tag;
                else
                    return nonEditable.Tag;
            }
            set
            {
                if (editableTextBox != null)
                    editableTextBox.Tag = value;
                else
                    nonEditable.Tag = value;
            }
        }

        public Rectangle ClientRectangle
        {
            get
            {
                if (editableTextBox != null)
                    return editableTextBox.ClientRectangle;
                else
                    return nonEditable.ClientRectangle;
            }
        }

        /// <summary>
        /// A label always reports read-only; a box reports the TextBox ReadOnly flag, which the
        /// setter below does not change because it swaps controls instead.
        /// </summary>
        public Boolean ReadOnly
        {
            get
            {
                if (editableTextBox == null)
                    return true;
                else
                    return ((TextBox)editableTextBox).ReadOnly;
            }
            // Only true with a box, or false with a label, swaps the controls; any other
            // combination does nothing.
            set
            {
                if (value && editableTextBox != null)
                {
                    createLabel(editableTextBox.Font);

                    nonEditable.Tag = editableTextBox.Tag;
                    nonEditable.Enabled = editableTextBox.Enabled;
                    nonEditable.Left = editableTextBox.Left;

                    nonEditable.ForeColor = editableTextBox.ForeColor;
                    nonEditable.BackColor = editableTextBox.BackColor;
                    nonEditable.BorderStyle = editableTextBox.BorderStyle;

                    // When the manager puts its label above the field, the new control sits right
                    // under it; the height is copied only in this case.
                    if (control.isLabelAbove())
                    {
                        nonEditable.Top = control.labelField.Bottom;
                        nonEditable.Height = editableTextBox.Height;
                    }

                    //Set this only because nonEditable is going to have the dimensions setted
                    // by the following height && width lines, so we should have the correct
                    // dimention for sure
                    nonEditable.Text = editableTextBox.Text;

                    // The manager's height is recomputed from the new label after its text is set,
                    // so it fits the shown content.
                    control.Height = control.calculateHeight(nonEditable, 0);
                    // Tab stop follows the focusable flag of the manager's map field.
                    nonEditable.TabStop = control.getMapField().focusable;

                    nonEditable.Width = editableTextBox.Width;

                    // Only TextChanged handlers move to the label; GotFocus ones stay recorded for
                    // a later box.
                    foreach (EventHandler aHandler in textChangedEventHandlers)
                        (nonEditable.TextChanged) += aHandler;


                    // The new control is added before the old one is removed, and the box is then
                    // nulled so every member routes to the label.
                    control.Controls.Add(nonEditable.Control);
                    control.Controls.Remove(editableTextBox);

                    this.editableTextBox = null;
                }
                else if (!value && editableTextBox == null)
                {
                    // Uses the constructor's length limit; createTextBox also hooks up the
                    // manager's focus handler again.
                    createTextBox(nonEditable.Font, maxNumChars);

                    editableTextBox.Tag = nonEditable.Tag;
                    editableTextBox.Enabled = nonEditable.Enabled;
                    editableTextBox.Left = nonEditable.Left;

                    editableTextBox.BorderStyle = nonEditable.BorderStyle;
                    // setColors restores the stored focus and unfocused colors, then the label's
                    // actual colors are copied over it.
                    editableTextBox.setColors(colors);
                    editableTextBox.ForeColor = nonEditable.ForeColor;
                    editableTextBox.BackColor = nonEditable.BackColor;

                    if (control.isLabelAbove())
                    {
                        editableTextBox.Top = control.labelField.Bottom;
                    }

                    editableTextBox.TabStop = control.getMapField().focusable;

                    control.Height = control.calculateHeight(editableTextBox, 0);


                    editableTextBox.Width = nonEditable.Width;

                    // Restores the multiline mode and line count the field had, recomputing the
                    // height from lineHeight.
                    setMultipleLine(multipleLine, showLines);

                    // Handlers are attached before the text is copied, so the text assignment
                    // below raises TextChanged to them when the text is not empty.
                    foreach (EventHandler aHandler in textChangedEventHandlers)
                        (editableTextBox.TextChanged) += aHandler;
                    foreach (EventHandler aHandler in gotFocusEventHandlers)
                        (editableTextBox.GotFocus) += aHandler;

                    editableTextBox.Text = nonEditable.Text;
                    control.Controls.Add(editableTextBox);
                    control.Controls.Remove(nonEditable.Control);

                    this.nonEditable = null;
                }
            }
        }

        /// <summary>
        /// A label has no caret, so this reports 0 for it.
        /// </summary>
        public int SelectionStart
        {
            get
            {
                if (editableTextBox != null)
                    return editableTextBox.SelectionStart;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Returns false when the arrow key would leave the field's edge, true otherwise. Up on the
        /// first line, Down on the last line, Left with the caret at 0, or Right with the caret at
        /// Text.Length give false; for a label Left always gives false and Right does so only on
        /// empty text.
        /// </summary>
        public Boolean handleKeyDown(Keys keys, Boolean cursorOnLastLine, Boolean cursorOnFirstLine)
        {
            if ((keys == Keys.Up && cursorOnFirstLine) ||
                (keys == Keys.Down && cursorOnLastLine) ||
                (keys == Keys.Left && SelectionStart == 0) ||
                (keys == Keys.Right && SelectionStart == Text.Length))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Needs the editable box, so call it only while ReadOnly is false; with a label
        /// editableTextBox is null.
        /// </summary>
        public void setFocus()
        {
            editableTextBox.Focus();
            editableTextBox.Invalidate();
        }
    }
}
