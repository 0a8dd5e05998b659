/*
 * Designer field control for a panel field that holds its own child fields. The main constructor
 * builds a MapPanelFieldsControl for the field's child list, docks it to fill, runs setup and then
 * drops the caption label. layout hands sizing to that child control. Property edits recolour the
 * owning option's control when colours change, and the border follows the field's border flag.
 * Delete goes to whichever child field has focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;


namespace Bravinix.AppBuilder.Library
{
    public partial class MapFieldPanelControl : FieldControl
    {

        /// <summary>
        /// Null when the parameterless constructor is used; layout then falls back to the base
        /// sizing.
        /// </summary>
        public MapPanelFieldsControl fieldsControl;

        public MapFieldPanelControl()
        {
            InitializeComponent();
        }

        public MapFieldPanelControl(mapField mapfield, MapEditPanel mapeditpanel, int width)
            : this()
        {
            // Starts 40 high at the caller's width; the docked fields control fills it.
            Height = 40;
            Width = width;
            fieldsControl = new MapPanelFieldsControl(mapfield, mapfield.fields, mapeditpanel, width);
            fieldsControl.Dock = DockStyle.Fill;
            Controls.Add(fieldsControl);
            fieldsControl.Location = new Point(0, 0);
            fieldsControl.Resize += new EventHandler(fieldsControl_Resize);
            setup(mapfield);
            // Removing mapLabel after setup leaves the fields control as the only visible content.
            Controls.Remove(mapLabel);
            Resize += new EventHandler(MapFieldPanelControl_Resize);
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            KeyEventArgs k = new KeyEventArgs((Keys) m.WParam | ModifierKeys);

            // When a child FieldControl has focus, that field is deleted and the key is consumed
            // by returning true. Otherwise the panel's own KeyUp handler gets a Delete, and the
            // message continues to the base.
            if ((m.Msg == 0x0100) && (k.KeyCode == Keys.Delete))
            {
                if (this.getFocusControl() is FieldControl)
                {
                    ((FieldControl)this.getFocusControl()).DeleteField_Click(this.getFocusControl(), null);
                    return true;
                }
                else FieldControl_KeyUp(this, new KeyEventArgs(Keys.Delete));
            }
            return base.ProcessKeyPreview(ref m);
        }

        void MapFieldPanelControl_Resize(object sender, EventArgs e)
        {
        }


        void fieldsControl_Resize(object sender, EventArgs e)
        {
        }

        public override void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            // Only for panels whose parent is a mapFields: the caption becomes the owning option's
            // name. A change to a mapColors property repaints the option's control and lets its
            // tabs grid react to the new colours.
            if ( m_mapParent is mapFields )
            {
                mapOption option = ((mapFields)m_mapParent).getParentOption();
                MapControl parent = (MapControl)option.mapControl;
                mapLabelText = option.name;
                if (e.ChangedItem.PropertyDescriptor.PropertyType == typeof(mapColors))
                {
                    parent.BackColor = mapColorConvert.mapColorToColor(option.BackColor);
                    parent.ForeColor = mapColorConvert.mapColorToColor(option.ForeColor);
                    MapControl grid = (MapControl)option.tabs.mapControl;
                    if (grid != null) grid.ParentColorsChanged(option.tabs );
                }
            }
            if (!_mapField.border)
            {
                BorderStyle = BorderStyle.None;
            }
            else
            {
                BorderStyle = BorderStyle.FixedSingle;
            }
        }

        /// <summary>
        /// Width is set here even when the child control does the rest of the layout.
        /// </summary>
        public override void layout(int width, int height)
        {
            Width = width;
            if (fieldsControl != null)
            {
                fieldsControl.layout(width, height);
            }
            else
                base.layout(width, height);
        }
    }
}
