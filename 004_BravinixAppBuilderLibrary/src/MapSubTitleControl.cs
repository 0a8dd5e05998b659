/*
 * Editor view of a subtitle field, shown as one label whose text, alignment, font and colors Init
 * copies from the mapField model. Every property change runs Init again, while ParentColorsChanged
 * re-applies colors only. The Delete key and the context menu entry both go through
 * DeleteField_Click, which asks the parent screen or tab control to remove the subtitle. Clicks on
 * the label are re-raised as clicks on this control, so handlers attached to the control see them
 * too.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapSubTitleControl : MapControl
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, so Init and the other members
        /// that read the model need the mapField constructor.
        /// </summary>
        private Bravinix.ProjectObjectModel.mapField _mapSubTitle;

        public MapSubTitleControl()
        {
            this.InitializeComponent();
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SizeChanged += new EventHandler(MapSubTitleControl_SizeChanged);
            this.KeyDown += new KeyEventHandler(this.FieldControl_KeyDown);
        }

        private void MapSubTitleControl_SizeChanged(object sender, EventArgs e)
        { 
        }

        public MapSubTitleControl(Bravinix.ProjectObjectModel.mapField mapSubTitle)
            : this()
        {
            this._mapSubTitle = mapSubTitle;
        }

        public void PassThrough_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        public override Bravinix.ProjectObjectModel.mapObject GetMapObject()
        {
            return _mapSubTitle;
        }

        public override void Init()
        {
            this.BackColor = mapColorConvert.mapColorToColor(_mapSubTitle.BackColor);
            // The stored value is looked up through the field's resource strings rather than shown
            // as is.
            this.mapSubTitleText = _mapSubTitle.getResourceString(_mapSubTitle.value);
            this.mapSubTitleFontAlign = MapConvert.mapAlignToHAlign(_mapSubTitle.align);
            this.mapSubTitleFontBold = MapConvert.boolToDefaultableBoolean(_mapSubTitle.bold);
            this.mapSubTitleFontItalic = MapConvert.boolToDefaultableBoolean(_mapSubTitle.italic);
            // Converted to an integer first; the font size setter then caps anything above 14.
            this.mapSubTitleFontSize = Convert.ToInt32(_mapSubTitle.fontsize);
            this.mapSubTitleBorderColor = mapColorConvert.mapColorToColor(_mapSubTitle.BorderColor);
            this.BackColor = mapColorConvert.mapColorToColor(_mapSubTitle.BackColor);
            this.ForeColor = mapColorConvert.mapColorToColor(_mapSubTitle.ForeColor);
            mapSubTitleLabel.Appearance.ForeColor = mapColorConvert.mapColorToColor(_mapSubTitle.ForeColor);
            mapSubTitleLabel.Appearance.BackColor = mapColorConvert.mapColorToColor(_mapSubTitle.BackColor);
        }

        /// <summary>
        /// Only the width is applied, to both this control and its label; the height argument is
        /// ignored and the designer height stays.
        /// </summary>
        public override void layout(int width, int height)
        { 
            this.Width = width;
            this.mapSubTitleLabel.Width = width;
        }

        public override mapObject GetMapObjectParent()
        {
            if (_mapSubTitle.parentTab != null) return _mapSubTitle.parentTab;
            return null;
        }

        /// <summary>
        /// Re-reads the colors from the subtitle's own model; the passed parent is not consulted.
        /// </summary>
        public override void ParentColorsChanged(mapGuiObject guiMapObject)
        {
            this.BackColor = mapColorConvert.mapColorToColor(_mapSubTitle.BackColor);
            this.ForeColor = mapColorConvert.mapColorToColor(_mapSubTitle.ForeColor);
            mapSubTitleLabel.Appearance.ForeColor = mapColorConvert.mapColorToColor(_mapSubTitle.ForeColor);
            mapSubTitleLabel.Appearance.BackColor = mapColorConvert.mapColorToColor(_mapSubTitle.BackColor);
        }

        private void MapSubTitleControl_MouseEnter(object sender, EventArgs e)
        {
        }

        private void MapSubTitleControl_MouseLeave(object sender, EventArgs e)
        {  
        }

        /// <summary>
        /// The parent is cast to MapControl, so a parent of another type throws and the exception
        /// goes to the error handler. A MapControl parent that is neither a MapTabControl nor a
        /// MapScreenControl is left alone, and with no parent nothing happens.
        /// </summary>
        private void DeleteField_Click(object sender, EventArgs e)
        {
            try
            {
                Control parCtrl = this.Parent;
                if (parCtrl != null)
                {
                    MapControl parMapCtrl = (MapControl)parCtrl;

                    if (parMapCtrl is MapTabControl)
                    {
                        ((MapTabControl)parMapCtrl).DeleteSubtitle();
                    }
                    else if (parMapCtrl is MapScreenControl)
                    {
                        ((MapScreenControl)parMapCtrl).DeleteSubtitle();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
        /// <summary>
        /// Any property change re-applies the full model state, not just the changed property.
        /// </summary>
        public override void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            this.Init();
        }
        public String mapSubTitleText
        {
            get
            {
                return mapSubTitleLabel.Text;
            }

            set
            {
                mapSubTitleLabel.Text = value;
            }
        }

        public float mapSubTitleFontSize
        {
            get
            {
                return mapSubTitleLabel.Appearance.FontData.SizeInPoints;
            }

            set
            {
                // Sizes above 14 points are capped: 20 becomes 14, while 14 or less is kept as
                // given.
                if (value <= 14)
                    mapSubTitleLabel.Appearance.FontData.SizeInPoints = value;
                else mapSubTitleLabel.Appearance.FontData.SizeInPoints = 14;
            }
        }

        public Infragistics.Win.DefaultableBoolean mapSubTitleFontBold
        {
            get
            {
                return mapSubTitleLabel.Appearance.FontData.Bold;
            }

            set
            {
                mapSubTitleLabel.Appearance.FontData.Bold = value;
            }
        }

        public Infragistics.Win.DefaultableBoolean mapSubTitleFontItalic
        {
            get
            {
                return mapSubTitleLabel.Appearance.FontData.Italic;
            }

            set
            {
                mapSubTitleLabel.Appearance.FontData.Italic = value;
            }
        }

        public Infragistics.Win.HAlign mapSubTitleFontAlign
        {
            get
            {
                return mapSubTitleLabel.Appearance.TextHAlign;
            }

            set
            {
                mapSubTitleLabel.Appearance.TextHAlign = value;
            }
        }

        public System.Drawing.Color mapSubTitleBackColor
        {
            get
            {
                return mapSubTitleLabel.Appearance.BackColor;
            }

            set
            {
                mapSubTitleLabel.Appearance.BackColor = value;
            }
        }

        public System.Drawing.Color mapSubTitleBorderColor
        {
            get
            {
                return mapSubTitleLabel.Appearance.BorderColor;
            }

            set
            {
                mapSubTitleLabel.Appearance.BorderColor = value;
            }
        }

        public System.Drawing.Color mapSubTitleForeColor
        {
            get
            {
                return mapSubTitleLabel.Appearance.ForeColor;
            }

            set
            {
                mapSubTitleLabel.Appearance.ForeColor = value;
            }
        }
        /// <summary>
        /// Passes null for the event arguments, which DeleteField_Click never reads.
        /// </summary>
        public void FieldControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.DeleteField_Click(sender, null);
            }
        }
    }
}
