/*
 * Designer field control that shows a checkbox for a mapField. The checkbox is registered as the
 * base class's data control, and property-grid edits of "Default Check Status" are mirrored onto
 * it. layout works out the width from the field's nesting and its width setting, then places the
 * label to the right of the checkbox. Pressing Delete removes the field.
 */
using System;
using System.Windows.Forms;
using Bravinix.Config;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapFieldCheckBoxControl : FieldControl
    {
        public MapFieldCheckBoxControl()
        {
            InitializeComponent();
            MapDataControl =  mapCheckBox;
        }

        public override void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            base.PropertyValueChanged(e);
            // The changed value is cast straight to bool, so this label is expected to carry a
            // boolean property.
            if (e != null && e.ChangedItem.Label.Equals("Default Check Status"))
              mapCheckBox.Checked = (bool) e.ChangedItem.Value;
        }
        public MapFieldCheckBoxControl(mapField mapFieldPar)
            : this()
        {
            if (mapFieldPar != null) this.setup(mapFieldPar);
        }

        /// <summary>
        /// Fields nested under a header or another field get calcwidth with a minimum argument of
        /// 40; all others take the full width. An explicit width then overrides this. For "50%" at
        /// width 300 the result is 150. A percentage or absolute width under 40 is ignored.
        /// </summary>
        override public void layout(int width, int height)
        {
            if (((object)_mapField != null) && (((mapField)_mapField).mParent.mParent is mapHeader || ((mapField)_mapField).mParent.mParent is mapField))
            {
                int cWidth = _mapField.calcwidth(width, 40);
                Width = cWidth;
            }
            else
                Width = width;

            if (_mapField.width != null)
            {
                if (_mapField.width.EndsWith("%"))
                {
                    int wid = _mapField.width_int * width / 100;
                    if (wid >= 40)
                        Width = wid;
                }
                else
                    if (_mapField.width_int >= 40)
                        Width = _mapField.width_int;
            }


            if (Parent != null && _mapField != null)
            {                            
                    int  ctlWidth = 0;
                    int labelMargin = 20;
                    // A title width reserves a left strip for the checkbox. With Width 300 and
                    // ctlWidth 100, the label gets width 180 at left 120, and the checkbox gets
                    // left 100 and width 19.
                    if (_mapField.titlewidth != null && _mapField.titlewidth != "")
                    {
                        ctlWidth = _mapField.calctitlewidth(Width, 40);
                    }
                
                if(mapDataControl!= null)
                {
                  mapLabel.Width = Width - labelMargin - ctlWidth;
                  mapLabel.Left = Width - mapLabel.Width;
                  mapDataControl.Left = ctlWidth;
                  mapDataControl.Width = Width - mapLabel.Width - ctlWidth - 1;
                }
            }
            // Height is capped at CONTROL_HEIGHT, and the label is centred vertically within it.
            if (height < CONTROL_HEIGHT)
                Height = height;
            else
                Height = CONTROL_HEIGHT;

            mapLabel.Top = (Height - mapLabel.Height) / 2;
        }

        override protected string getSampleText()
        {
            return "";
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Message 0x0100 is the Win32 WM_KEYDOWN. On Delete the field is removed, and the
            // message still goes on to the base handling.
            KeyEventArgs k = new KeyEventArgs((Keys) m.WParam | ModifierKeys);

            if ((m.Msg == 0x0100) && (k.KeyCode == Keys.Delete))
            {
                DeleteField_Click(this, null);
            }


            return base.ProcessKeyPreview(ref m);
        }
  
    }
}
