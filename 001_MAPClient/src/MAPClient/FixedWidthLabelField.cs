/*
 * Implements a Label that sits inside a BorderField wrapper. Top, Left, Width, Height, Size and
 * Bottom are redirected to that wrapper, while InsideTopPadding moves the label itself within it.
 * The width is given in pixels and converted to a character count, which setText uses to cut the
 * displayed text. The untruncated string is kept for getFullText and getText. The Control property
 * returns the wrapper, which is the object those positioning properties act on.
 */
using System;
using System.Drawing;

namespace MAPClient {
    public class FixedWidthLabelField : System.Windows.Forms.Label {
        private int widthInChar = 10;
        private int widthInPx = 10;
        private string strFullText;
        private int preferredWidth;
        private Bravinix.ProjectObjectModel.mapColorsCType labelColors;
        private System.Windows.Forms.Control parentControl;
        BorderField borderField;

        System.Windows.Forms.BorderStyle borderStyle;
        public FixedWidthLabelField(String text, bool visible, int width, Font labelFont)  {
            initialize(text, visible, width, labelFont);
        }

        public FixedWidthLabelField(Font font) : base() {
            initialize(null, true, 0, font);
        }

        /// <summary>
        /// The TextBox is never shown. It is created only to read the Height a text box gets at
        /// this font; that height is passed to BorderField and used as a lower bound for the label
        /// height below.
        /// </summary>
        private void initialize(String text, bool visible, int width, Font labelFont) {
            System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox();
            textBox.Font = labelFont;

            // The wrapper has to exist before the Width and Height assignments below, because
            // those go through the redirected properties to borderField.
            this.borderField = new BorderField(this, textBox.Height, 10);

            this.Font = labelFont;
            this.widthInPx = width;
            this.preferredWidth = this.widthInPx;
            this.Width = this.preferredWidth;
            // The character limit is the pixel width divided by the font size truncated to an int.
            // For example, 100 px at a 10 pt font gives 10 characters.
            this.widthInChar = widthInPx / (int)this.Font.Size;
 
            if (text != null) {
                this.Text = text;
            }
            this.Visible = visible;
            // The height is the larger of two values: the text-box height plus 2, or the scaled
            // font height plus padding above and below. For example, a text box 20 px high gives
            // at least 22. The value goes to the wrapper.
            this.Height = Math.Max(textBox.Height + 2,  FontUtilities.resizeHeight_X(((int)Math.Round(labelFont.Size)) + 1) + (2 * Bravinix.ProjectObjectModel.MapGlobal.textPadding));
        }

        /// <summary>
        /// These new properties hide the Label's own. Code that holds this object typed as Label or
        /// Control reaches the base properties instead, which position the label inside the
        /// wrapper.
        /// </summary>
        public new int Top {
            get {
                return this.borderField.Top;
            }
            set {
                this.borderField.Top = value;
            }
        }

        public new int Height {
            get {
                return this.borderField.Height;
            }
            set {
                this.borderField.Height = value;
            }
        }

        public new int Left {
            get {
                return this.borderField.Left;
            }
            set {
                this.borderField.Left = value;
            }
        }


        public new int Width {
            get {
                return this.borderField.Width;
            }
            set {
                this.borderField.Width = value;
            }
        }

        /// <summary>
        /// Visibility is applied to both the label and the wrapper, so hiding the field also hides
        /// its border.
        /// </summary>
        public new bool Visible {
            get {
                return base.Visible;
            }
            set {
                base.Visible = value;
                
                this.borderField.Visible = value;
            }
        }
        public new Size Size {
            get {
                return this.borderField.Size;
            }
            set {
                this.borderField.Size = value;
            }
        }

        public int Bottom {
            get {
                return this.borderField.Bottom;
            }
        }


        /// <summary>
        /// This sets the label's own Top through base, which is its offset inside the wrapper. The
        /// Top property, by contrast, moves the wrapper.
        /// </summary>
        public int InsideTopPadding {
            set {
                base.Top = value;
            }
        }

        public System.Windows.Forms.Control Control {
            get {
                return borderField;
            }
        }


        /// <summary>
        /// Only None turns the wrapper's border off; every other style turns it on. The base
        /// Label's own BorderStyle is left unchanged.
        /// </summary>
        public System.Windows.Forms.BorderStyle BorderStyle {
            get {
                return borderStyle;
            }
            set {
                borderStyle = value;
                if (value == System.Windows.Forms.BorderStyle.None) {
                    borderField.Border = false;
                } else {
                    borderField.Border = true;
                }
            }
        }

        /// <summary>
        /// Converts the map colors to System.Drawing colors and applies them to the label. The
        /// color set is kept in labelColors.
        /// </summary>
        public void setColors(Bravinix.ProjectObjectModel.mapColorsCType colors) {
            this.labelColors = colors;
            this.ForeColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(colors.ForeColor);
            this.BackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(colors.BackColor);
        }

        public System.Windows.Forms.Control ParentControl {
            get {
                return parentControl;
            }
            set {
                this.parentControl = value;
            }
        }

        /// <summary>
        /// Shows at most widthInChar characters. For example, "Description" with a limit of 4 shows
        /// "Desc", while getFullText still returns "Description". A null Text throws on Length.
        /// </summary>
        public void setText(string Text) {
            strFullText = Text;
            if(strFullText.Length > widthInChar) {
                base.Text = strFullText.Substring(0, widthInChar);
            } else {
                base.Text = strFullText;
            }
        }

        /// <summary>
        /// Unlike setText, this shows the whole string with no truncation. A null value throws when
        /// ToString is called.
        /// </summary>
        public void setValue(object value) {
            Logger.monitor("setValue");
            this.strFullText = value.ToString();
            base.Text = strFullText;
        }

        public String getFullText() {
            return this.strFullText;
        }

        public string getText() {
            return strFullText;
        }
    }
}
