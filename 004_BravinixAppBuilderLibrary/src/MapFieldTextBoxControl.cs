/*
 * Field control for one map field, showing a read-only label whose placeholder text depends on the
 * field type. The parameterless constructor builds the designer controls. It then hands the label
 * and its appearance to the FieldControl base through MapDataControl and MapDataControlAppearance.
 * The mapField constructor calls setup only for a non-null field. Layout switches on a solid inner
 * border when the field asks for one, then defers to the base layout.
 */
using System;
using Bravinix.ProjectObjectModel;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapFieldTextBoxControl :  FieldControl
    {
        public MapFieldTextBoxControl() :  base()
        {
            InitializeComponent();

            this.MapDataControl = this.mapTextEditor;
            this.MapDataControlAppearance = this.mapTextEditor.Appearance;

            this.SizeChanged += new EventHandler(MapFieldTextBoxControl_SizeChanged);
        }
        private void MapFieldTextBoxControl_SizeChanged(object sender, EventArgs e)
        {}
        public MapFieldTextBoxControl(mapField mapFieldPar)
            : this()
        {
            if (mapFieldPar != null)
            {
                setup(mapFieldPar);
           }
        }
        /// <summary>
        /// Reads _mapField, so setup must have run before layout is called.
        /// </summary>
        public override  void layout(int width, int height)
        {
            if (this._mapField.border == true)
                this.mapTextEditor.BorderStyleInner = UIElementBorderStyle.Solid;
            base.layout(width, height);

        }

        /// <summary>
        /// Each listed type gets a fixed example value; any other type gets the same placeholder
        /// that the designer puts in the label.
        /// </summary>
        protected override String getSampleText()
        {
            if (_mapField.type == mapFieldType.DATETIME)
            {
                return "Dec 25, 1965 12:55";
            }
            else if (_mapField.type == mapFieldType.DATE)
            {
                return "Dec 25, 1965";
            }
            else if (_mapField.type == mapFieldType.SYSTEMTIME)
            {
                return "12:55";
            }
            else if (_mapField.type == mapFieldType.SECONDS)
            {
                return "55";
            }
            else if (_mapField.type == mapFieldType.NUMBER)
            {
                return "0.01";
            }
            else if (_mapField.type == mapFieldType.GPS)
            {
                return "Location found";
            }
            else if (_mapField.type == mapFieldType.AUDIOPLAYER)
            {
                return "Click to play";
            }
            return "<sample text>";
        }
    }
}
