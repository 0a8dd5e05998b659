/*
 * Wraps a WinForms Button in a ControlContainer so that a map field can appear on a screen as a
 * clickable control. The constructor titles, sizes and colours the button from the map field, and
 * addFieldsToManager registers it with the panel's field manager. A click puts the field list's
 * grid, data row, app instance and screen into an ActionData and hands the field's actions to
 * BravinixTrigger. The value, change-listener and row-change members do nothing because the
 * control carries no data.
 */
using System;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// A button. It holds no value: its field actions run when it is clicked, not when a value
    /// changes (BravinixPanelScreen.processFieldChanged skips buttons).
    /// </summary>
    public class ButtonField : ControlContainer
    {
        private Button button;

        public static ButtonField Create(mapField mapfield, ScreenInterface bravinixScreen, int containerWidth)
        {
            return new ButtonField(mapfield, bravinixScreen, containerWidth);
        }

        protected ButtonField(mapField mapfield, ScreenInterface bravinixScreen, int containerWidth)
            : base(bravinixScreen, containerWidth, mapfield)
        {
            button = new Button();
            // Only a null title falls back to the field's value; an empty title is kept and leaves
            // the button blank.
            button.Text = (mapfield.title != null ? mapfield.title : mapfield.value);
            button.Font = FontUtilities.setupFont(mapfield);
            button.Width = mapfield.getWidth(containerWidth);
            // The height comes from FontUtilities.getFocusHeight, given the touchscreen minimum
            // and the button's default height.
            button.Height = FontUtilities.getFocusHeight(FontUtilities.TOUCHSCREENMINHEIGHT, button.Height);
            // The Tag points back to this wrapper, so code that holds only the Button can reach
            // the field.
            button.Tag = this;
            button.Click += new EventHandler(button_Click);
            Controls.Add(button);
            // The container takes the button's final size, so this must follow the width and
            // height settings.
            Size = button.Size;
            setColors(mapfield.getColors(), mapfield.getDefaultColors());
        }

        /// <summary>
        /// Runs the button's field actions against the screen's current row.
        /// </summary>
        public void button_Click(object sender, EventArgs e)
        {
            mapFieldAction[] actions = getMapField().fieldactions;
            // A button with no field actions does nothing when clicked.
            if (actions != null)
            {
                ScreenFieldList screenFields = getFieldList();
                ActionData action = new ActionData(screenFields.getParentGrid(), screenFields.getDataRow(),
                    screenFields.getAppInstance(), screenFields, getScreenInterface());
                // Marks this button as the field that triggered the actions.
                action.setField(this);
                BravinixTrigger.executeFieldActions(actions, this, action, false);
            }
        }

        public override void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener)
        {
            mgr.Add(this);
            associatedManager = mgr;
            // Only the focus listener is attached; the change listener is ignored because a button
            // never changes value.
            button.GotFocus += focusListener;
        }

        public override void setChangeListener(EventHandler listener)
        {
        }

        public override void setEditable(bool editable)
        {
            // A non-editable field disables the button, so it cannot be clicked.
            button.Enabled = editable;
        }

        public override void resetField()
        {
        }

        public override void setColors(mapColorsCType fieldColor, mapColorsCType labelColor)
        {
            // The base class gets the field colours and labelColor is unused; the Button is also
            // painted directly because it draws its own colours over the container.
            base.setColors(fieldColor);
            button.ForeColor = mapColorConvert.mapColorToColor(fieldColor.ForeColor);
            button.BackColor = mapColorConvert.mapColorToColor(fieldColor.BackColor);
        }

        public override object getValue()
        {
            return null;
        }

        public override void setValue(object value)
        {
        }

        public override void RowFieldChanging(BravinixDataRow row, string fieldChanged, RowChangeListeners.ListenTypes type)
        {
        }

        public override void RowFieldsChangesComplete(BravinixDataRow row)
        {
        }
    }
}
