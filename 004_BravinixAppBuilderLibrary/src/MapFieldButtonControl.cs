/*
 * Presents a mapField as a clickable Infragistics button inside the FieldControl layout, with the
 * side label hidden so that the button itself shows the field title. The constructors make the
 * button the data control and give its Appearance to the base. The setter-only overrides then
 * route colour and font settings onto that Appearance. layout applies the field's border, size,
 * title, optional Base64 icon and text and icon alignment, and does nothing while _mapField is
 * null. PropertyValueChanged refreshes only the caption, so size and icon changes wait for the
 * next layout.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapFieldButtonControl : FieldControl
    {
        /// <summary>
        /// The mapField constructor runs this one first, so every instance gets this wiring before
        /// any field is applied.
        /// </summary>
        public MapFieldButtonControl()
        {
            InitializeComponent();

            // The button is the field's data control, and its Appearance object is the one the
            // base receives for styling.
            MapDataControl = ultraButton1;

            MapDataControlAppearance = ultraButton1.Appearance;

            // The caption is drawn on the button itself, so the side label stays hidden, and
            // layout also shrinks it to zero width.
            mapLabel.Visible = false;

            BorderStyle = BorderStyle.None;

            // Keeps the button from taking input focus.
            ultraButton1.AcceptsFocus = false;
        }

        /// <summary>
        /// With a null field the control is left unconfigured and holds only the wiring from the
        /// parameterless constructor.
        /// </summary>
        public MapFieldButtonControl(Bravinix.ProjectObjectModel.mapField mapFieldPar)
            : this()
        {            
            mapLabel.Visible = false;

            if (mapFieldPar != null)
            {
                setup(mapFieldPar);
            }
        }
       
        /// <summary>
        /// This setter-only override applies the base's back colour request to the button's
        /// Appearance rather than to this container.
        /// </summary>
        public override System.Drawing.Color mapDataControlBackColor
        {
            set
            {
                ultraButton1.Appearance.BackColor = value;
            }
        }

        public override System.Drawing.Color mapDataControlForeColor
        {
            set
            {
                ultraButton1.Appearance.ForeColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override bool mapDataControlFontBold
        {
            set
            {
                // Maps the bool onto DefaultableBoolean True or False, so Default, which would
                // defer to inherited settings, is never produced here.
                ultraButton1.Appearance.FontData.Bold = value == true ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
            }
        }

        public override float mapDataControlFontsize
        {
            set
            {
                ultraButton1.Appearance.FontData.SizeInPoints = value;
            }
        }

        public override void layout(int width, int height)
        {
            // Nothing is applied until a field is attached.
            if (_mapField != null)
            {
                if (!_mapField.border)
                {
                    BorderStyle = BorderStyle.None;
                }
                else
                {
                    BorderStyle = BorderStyle.FixedSingle;
                }

                // The same computed width is used for both the button and the whole control, and
                // 70 is passed to calcwidth along with the available width.
                int newWidth = _mapField.calcwidth(width, 70);

                mapDataControl.Width = newWidth;
                mapDataControl.Left = 0;
                // The hidden label gets no space, so the button starts at the left edge.
                mapLabel.Width = 0;
                int newHeight;
                // An unset height falls back to 20. Otherwise the text must be an integer, because
                // Convert.ToInt32 throws on anything else.
                if (_mapField.height == null || _mapField.height == "")
                {
                    newHeight = 20;
                }
                else
                {
                    newHeight = Convert.ToInt32(_mapField.height);
                }
               
                mapDataControl.Height = newHeight;

                // The control is one pixel taller than the button. For example, a height of "30"
                // gives a 30-pixel button in a 31-pixel control.
                this.Size = new System.Drawing.Size(newWidth, newHeight + 1);

                ultraButton1.ShowFocusRect = true;

                ultraButton1.WrapText = false;

                // The title is passed through getResourceString before it is shown as the caption.
                string label = _mapField.getResourceString(_mapField.title);

                ultraButton1.Text = label;

                if (_mapField.icon != null && _mapField.icon != "")
                {
                    try 
                    {
                        // The icon is Base64 text. If decoding fails, the alignment below is
                        // skipped and any previous image stays in place.
                        byte[] asciiBytes = Convert.FromBase64String(_mapField.icon);

                        mapAlign imagePosition = _mapField.alignicon;
                        // Left, Right and Center set the horizontal position and centre the icon
                        // vertically. Top and Bottom centre it horizontally and set the vertical
                        // position. Any other value resets both to Default.
                        switch (imagePosition)
                        {
                            case mapAlign.Right:
                                ultraButton1.Appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
                                ultraButton1.Appearance.ImageHAlign = Infragistics.Win.HAlign.Right;
                                break;

                            case mapAlign.Left:
                                ultraButton1.Appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
                                ultraButton1.Appearance.ImageHAlign = Infragistics.Win.HAlign.Left;
                                break;

                            case mapAlign.Center:
                                ultraButton1.Appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
                                ultraButton1.Appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
                                break;

                            case mapAlign.Bottom:
                                ultraButton1.Appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
                                ultraButton1.Appearance.ImageVAlign = Infragistics.Win.VAlign.Bottom;
                                break;

                            case mapAlign.Top:
                                ultraButton1.Appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
                                ultraButton1.Appearance.ImageVAlign = Infragistics.Win.VAlign.Top;
                                break;

                            default:
                                ultraButton1.Appearance.ImageHAlign = Infragistics.Win.HAlign.Default;
                                ultraButton1.Appearance.ImageVAlign = Infragistics.Win.VAlign.Default;
                                break;
                        }

                        // If the bytes are not a readable image, the alignment above has already
                        // been applied but the old image remains.
                        System.IO.MemoryStream stream = new System.IO.MemoryStream(asciiBytes);
                        ultraButton1.Appearance.Image = System.Drawing.Image.FromStream(stream);
                    }
                    catch (Exception)
                    {
                        // Any failure in decoding or loading is reported in a message box instead
                        // of propagating out of layout.
                        System.Windows.Forms.MessageBox.Show("Invalid image data");
                    }
                }
                else
                {
                    // With no icon, any image left from an earlier layout is cleared.
                    ultraButton1.Appearance.Image = null;
                }

                mapAlign textPosition = _mapField.align;
                // Text alignment uses the same mapping as the icon, but takes its value from the
                // field's align.
                switch (textPosition)
                {
                    case mapAlign.Right:
                        ultraButton1.Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                        ultraButton1.Appearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;

                    case mapAlign.Left:
                        ultraButton1.Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                        ultraButton1.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                        break;

                    case mapAlign.Center:
                        ultraButton1.Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                        ultraButton1.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                        break;

                    case mapAlign.Bottom:
                        ultraButton1.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                        ultraButton1.Appearance.TextVAlign = Infragistics.Win.VAlign.Bottom;
                        break;

                    case mapAlign.Top:
                        ultraButton1.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                        ultraButton1.Appearance.TextVAlign = Infragistics.Win.VAlign.Top;
                        break;

                    default:
                        ultraButton1.Appearance.TextHAlign = Infragistics.Win.HAlign.Default;
                        ultraButton1.Appearance.TextVAlign = Infragistics.Win.VAlign.Default;
                        break;
                }
            } 
        }

        public override void PropertyValueChanged(
          System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            base.PropertyValueChanged(e);
            // Runs when no event args are given or when the changed property belongs to
            // MapFieldProperty. Only the caption is refreshed here; size and icon wait for the
            // next layout.
            if (e == null ||
                     e.ChangedItem.PropertyDescriptor.ComponentType == typeof(MapFieldProperty))
            {

                string label = _mapField.getResourceString(_mapField.title);

                ultraButton1.Text = label;
            }
        }

        protected override string getSampleText()
        {
            // A fixed placeholder caption returned to the base class.
            return "Button";
        }
    }
}
