/*
 * Designer placeholder for a video field: a bordered label reading "Video" that is sized from the
 * field's own width and height. Text assignments are ignored, and the background colour goes to
 * the label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapFieldVideoControl : FieldControl
    {

        public MapFieldVideoControl()
        {
            InitializeComponent();
            MapDataControl = mapVideo;
            MapDataControlAppearance = null;
            mapVideo.SizeChanged += new EventHandler(mapLabel_SizeChanged);

        }
        private void mapLabel_SizeChanged(object sender, EventArgs e)
        {
        }

        public override Color mapDataControlBackColor
        {
            set { mapVideo.BackColor = value; }
        }


        public MapFieldVideoControl(mapField mapFieldPar)
            : this()
        {
            if (mapFieldPar != null) this.setup(mapFieldPar);
        }

        public override void layout(int width, int height)
        {
            // TryParse leaves 0 when it fails, so a width of "50%" becomes 0 and is then raised to
            // the 10-pixel minimum.
            if (_mapField.height != null) int.TryParse(_mapField.height,out height);
            if (_mapField.width != null) int.TryParse(_mapField.width, out width);
            if (width < 10)
                width = 10;
            if (height < 10)
                height = 10;
            mapVideo.Top = 0;
            mapVideo.Left = 0;
            mapVideo.Width = width;
            mapVideo.Height = height;
            Width = width;
            // The control is 2 pixels taller than the placeholder label.
            Height = height + 2;
        }

        /// <summary>
        /// Ignoring the value keeps the placeholder reading "Video".
        /// </summary>
        override public string mapDataControlText
        {
            set { ;}
        }

        override protected string getSampleText()
        {
            return "";
        }
    }
}
