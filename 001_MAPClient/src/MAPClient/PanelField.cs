/*
 * Builds a container field whose child fields are made by BravinixFieldFactory from the panel's
 * own mapField entries and hosted in a private PanelFieldManager. The outer screen adds the panel
 * to its manager, registers it and its children on the field list, then layout positions the
 * visible children and sizes the panel to fit. Value, edit and row-change calls on the panel
 * itself do nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// A panel field (types panel and horizpanel) holding the fields of mapField.fields, stacked
    /// or side by side. The inner fields are on the screen's field list themselves, so they bind,
    /// save and run their actions like any other field; the panel holds no value.
    /// </summary>
    public class PanelField : ControlContainer, ScreenFieldInterface
    {
        private PanelFieldManager fieldsManager;
        private List<ScreenFieldInterface> subFields = new List<ScreenFieldInterface>();
        private bool horiz;

        public static PanelField Create(mapField mapfield, ScreenInterface bravinixScreen, int containerWidth)
        {
            return new PanelField(mapfield, bravinixScreen, containerWidth);
        }

        protected PanelField(mapField mapfield, ScreenInterface bravinixScreen, int containerWidth)
            : base(bravinixScreen, containerWidth, mapfield)
        {
            // A horizpanel gets a non-vertical inner manager (fields placed left to right); any
            // other panel type stacks vertically.
            horiz = (mapfield.type == mapFieldType.horizpanel);
            fieldsManager = new PanelFieldManager(!horiz);
            // Scrolling is turned off because layout grows the panel to its children's full height
            // instead.
            fieldsManager.AutoScroll = false;
            Width = mapfield.getWidth(containerWidth);
            fieldsManager.Width = Width;
            Controls.Add(fieldsManager);
            TabStop = false;
            if (mapfield.fields != null && mapfield.fields.Items != null)
            {
                foreach (Object item in mapfield.fields.Items)
                {
                    if (item is mapField)
                    {
                        // In a horizontal panel each child gets an equal share of the width, e.g.
                        // 300 with 3 items gives 100 each; the divisor counts every item, not just
                        // mapField ones.
                        subFields.Add(BravinixFieldFactory.buildField((mapField)item, bravinixScreen, (horiz ? Width / mapfield.fields.Items.Length : Width)));
                    }
                }
            }
            setColors(mapfield.getColors(), mapfield.getDefaultColors());
        }

        public override void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener)
        {
            // The panel goes into the outer manager while its children go into the inner
            // fieldsManager, so they move with the panel.
            mgr.Add(this);
            associatedManager = mgr;
            foreach (ScreenFieldInterface field in subFields)
            {
                field.addFieldsToManager(fieldsManager, changelistener, focusListener);
            }
            // Layout runs only after every child has been added, since it reads their sizes.
            layout();
        }

        public new void addToList(ScreenFieldList fieldList)
        {
            // Registering each child under its own id lets screen lookups such as the Lua fields
            // list find inner fields directly.
            fieldList.addElement(this, mapfield.id);
            foreach (ScreenFieldInterface field in subFields)
            {
                field.addToList(fieldList);
            }
        }

        /// <summary>
        /// Places the inner fields and sizes the panel to hold them; like DataFieldManager.layout
        /// it asks the fields whether they are shown.
        /// </summary>
        public void layout()
        {
            // Example, vertical with padding 4 and visible children 20 and 30 high: tops 4 and 28,
            // final pos 62, panel height 62; horizontal starts at 0 with no padding.
            int pos = (horiz ? 0 : MapGlobal.fieldPadding);
            int height = 0;
            foreach (ScreenFieldInterface field in subFields)
            {
                // Hidden children are skipped, so they leave no gap.
                if (!field.isControlVisible())
                {
                    continue;
                }
                Control c = (Control)field;
                if (horiz)
                {
                    c.Left = pos;
                    c.Top = 0;
                    pos += c.Width;
                    height = Math.Max(height, c.Height);
                }
                else
                {
                    c.Left = 0;
                    c.Top = pos;
                    pos += c.Height + MapGlobal.fieldPadding;
                    height = pos;
                }
            }
            fieldsManager.Height = height;
            Height = height;
        }

        public override void setChangeListener(EventHandler listener)
        {
        }

        public override void setEditable(bool editable)
        {
        }

        public override void resetField()
        {
        }

        public override void setColors(mapColorsCType fieldColor, mapColorsCType labelColor)
        {
            base.setColors(fieldColor);
            // The inner manager takes the same colors so the background behind the children
            // matches the panel.
            fieldsManager.setColors(fieldColor);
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
