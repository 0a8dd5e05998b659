using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Base of the field controls: a caption label (mapLabel) with the field's title, and a data
    /// control the subclass registers through MapDataControl (and its Appearance through
    /// MapDataControlAppearance) that shows the field's value or, when it has none, a sample text.
    /// The label takes the field's title width on the left and the data control the rest.
    /// Subclasses change how the value, colours and fonts reach their data control by overriding
    /// the mapDataControl* setters.
    /// </summary>
    public class FieldControl : MapControl
    {
        public const int CONTROL_HEIGHT = 23;

        protected mapField _mapField;
        /// <summary>
        /// The object holding the field (its fields list), told when the control changes the field.
        /// </summary>
        protected mapObject m_mapParent;
        protected UltraLabel mapLabel;
        protected Control mapDataControl;
        private Infragistics.Win.Appearance mapDataControlAppearance;
        protected ContextMenuStrip MapField_ContextMenu;
        private ToolStripMenuItem DeleteField;

        public FieldControl()
        {
            mapLabel = new UltraLabel();
            mapLabel.Name = "mapLabel";
            mapLabel.Location = new Point(0, 0);
            mapLabel.Size = new Size(100, 20);
            mapLabel.Appearance.TextVAlign = VAlign.Middle;
            mapLabel.Click += new EventHandler(PassThrough_Click);
            Controls.Add(mapLabel);

            DeleteField = new ToolStripMenuItem();
            DeleteField.Image = Pictures.remove;
            DeleteField.Name = "DeleteField";
            DeleteField.Size = new Size(141, 22);
            DeleteField.Text = "Delete Field";
            DeleteField.Click += new EventHandler(DeleteField_Click);
            MapField_ContextMenu = new ContextMenuStrip();
            MapField_ContextMenu.Name = "MapField_ContextMenu";
            MapField_ContextMenu.Items.Add(DeleteField);
            MapField_ContextMenu.Size = new Size(142, 26);
            ContextMenuStrip = MapField_ContextMenu;

            KeyUp += new KeyEventHandler(FieldControl_KeyUp);
        }

        public Control MapDataControl
        {
            get { return mapDataControl; }
            set
            {
                mapDataControl = value;
                if (mapDataControl != null)
                    mapDataControl.Click += new EventHandler(PassThrough_Click);
            }
        }

        public Infragistics.Win.Appearance MapDataControlAppearance
        {
            get { return mapDataControlAppearance; }
            set { mapDataControlAppearance = value; }
        }

        /// <summary>
        /// The caption and data controls cover the field, so their clicks select the field.
        /// </summary>
        private void PassThrough_Click(object sender, EventArgs e)
        {
            OnClick(e);
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// Shows the field: title, value (or sample text), colours and fonts.
        /// </summary>
        public void setup(mapField mapFieldPar)
        {
            _mapField = mapFieldPar;
            m_mapParent = mapFieldPar.mParent;
            _mapField.mapControl = this;

            mapLabelText = _mapField.getResourceString(_mapField.title);
            string value = _mapField.getResourceString(_mapField.value);
            mapDataControlText = Misc.IsEmpty(value) ? getSampleText() : value;
            setColors();

            float size;
            if (float.TryParse(_mapField.fontsize, out size) && size > 0)
            {
                mapDataControlFontsize = size;
                mapLabelFontSize = size;
            }
            mapDataControlFontBold = _mapField.bold;
        }

        private void setColors()
        {
            mapDataControlBackColor = mapColorConvert.mapColorToColor(_mapField.BackColor);
            mapDataControlForeColor = mapColorConvert.mapColorToColor(_mapField.ForeColor);
            mapLabel.Appearance.ForeColor = mapColorConvert.mapColorToColor(_mapField.ForeColor);
        }

        #region Overridden by subclasses

        /// <summary>
        /// Shown in the data control while the field has no value.
        /// </summary>
        protected virtual string getSampleText()
        {
            return "<sample text>";
        }

        public virtual string mapDataControlText
        {
            set
            {
                if (mapDataControl != null)
                    mapDataControl.Text = value;
            }
        }

        public virtual Color mapDataControlBackColor
        {
            set
            {
                if (mapDataControlAppearance != null)
                    mapDataControlAppearance.BackColor = value;
                else if (mapDataControl != null)
                    mapDataControl.BackColor = value;
            }
        }

        public virtual Color mapDataControlForeColor
        {
            set
            {
                if (mapDataControlAppearance != null)
                    mapDataControlAppearance.ForeColor = value;
                else if (mapDataControl != null)
                    mapDataControl.ForeColor = value;
            }
        }

        public virtual float mapDataControlFontsize
        {
            set
            {
                if (mapDataControlAppearance != null)
                    mapDataControlAppearance.FontData.SizeInPoints = value;
                else if (mapDataControl != null)
                    mapDataControl.Font = new Font(mapDataControl.Font.FontFamily, value, mapDataControl.Font.Style);
            }
        }

        public virtual bool mapDataControlFontBold
        {
            set
            {
                if (mapDataControlAppearance != null)
                    mapDataControlAppearance.FontData.Bold = MapConvert.boolToDefaultableBoolean(value);
                else if (mapDataControl != null)
                    mapDataControl.Font = new Font(mapDataControl.Font, value ? FontStyle.Bold : FontStyle.Regular);
            }
        }

        public virtual float mapLabelFontSize
        {
            set { mapLabel.Appearance.FontData.SizeInPoints = value; }
        }

        public string mapLabelText
        {
            get { return mapLabel.Text; }
            set { mapLabel.Text = value; }
        }

        /// <summary>
        /// The caption gets the field's title width (half the width when none is set) and the data
        /// control the rest, on one row; without a title the data control takes the whole width.
        /// Inside a header or a panel the field takes its own width, else the width given.
        /// </summary>
        public override void layout(int width, int height)
        {
            if (_mapField == null || mapDataControl == null)
                return;
            int w = width;
            if (_mapField.mParent.mParent is mapHeader || _mapField.mParent.mParent is mapField)
                w = _mapField.calcwidth(width, 100);
            Width = w;
            int titleWidth = 0;
            mapLabel.Visible = !mapObject.IsEmpty(mapLabel.Text);
            if (mapLabel.Visible)
                titleWidth = _mapField.calctitlewidth(w, w / 2);
            mapLabel.SetBounds(0, 0, titleWidth, CONTROL_HEIGHT);
            mapDataControl.SetBounds(titleWidth, 0, w - titleWidth, CONTROL_HEIGHT);
            Height = CONTROL_HEIGHT;
        }

        #endregion

        public override void Init()
        {
            if (_mapField != null)
                setup(_mapField);
        }

        public override void ParentColorsChanged(mapGuiObject guiMapObject)
        {
            if (_mapField != null)
                setColors();
        }

        /// <summary>
        /// Every edit shows the field again; the edit panel lays it out afterwards.
        /// </summary>
        public override void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            if (_mapField != null)
                setup(_mapField);
        }

        public override mapObject GetMapObject()
        {
            return _mapField;
        }

        public override mapObject GetMapObjectParent()
        {
            return m_mapParent;
        }

        /// <summary>
        /// The container that lists the field asks for confirmation and removes it.
        /// </summary>
        public void DeleteField_Click(object sender, EventArgs e)
        {
            try
            {
                if (Parent is MapTabFieldsControl)
                    ((MapTabFieldsControl)Parent).DeleteField_Click(this, GetMapObject());
                else if (Parent is MapPanelFieldsControl)
                    ((MapPanelFieldsControl)Parent).DeleteField_Click(this, GetMapObject());
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        public void FieldControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                DeleteField_Click(sender, null);
        }

        /// <summary>
        /// The design control inside this one that has the focus, or null when none has.
        /// </summary>
        public Control getFocusControl()
        {
            Control focused = null;
            for (ContainerControl c = this; c != null && c.ActiveControl != null; c = c.ActiveControl as ContainerControl)
                if (c.ActiveControl is MapControl)
                    focused = c.ActiveControl;
            return focused;
        }
    }
}
