/*
 * Extends a ComboBox that lets the user pick only from its list. Choices come either from an
 * object array or from a mapField whose listvalues map database names to entries. The selection
 * helpers match by stored id, display text or database name, and fall back to the combo items when
 * there are no listvalues. The back color switches between focusColor and unFocusColor as focus
 * comes and goes. doClick opens the drop-down by sending a native message through coredll, or
 * hands off to the SearchField picker.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using System.Runtime.InteropServices;

namespace MAPClient
{
    public class SimpleObjectChoiceField : ComboBox
    {
        /// <summary>
        /// Win32 combo-box message that shows the list when wParam is 1.
        /// </summary>
        public const int CB_SHOWDROPDOWN = 0x14f;

        /// <summary>
        /// Set only by the mapField constructor, and only when the field has a non-empty list;
        /// otherwise it stays null.
        /// </summary>
        private mapListValue[] listvalues;
        private string valuefield;
        private string displayfield;
        Color focusColor;
        Color unFocusColor;
        public Boolean isValidValue = true;

        [DllImport("coredll.dll")]
        public static extern int SendMessage(int hWnd, int msg, int wParam, IntPtr lParam);

        public SimpleObjectChoiceField(mapField mapField, DataFieldManager parent, string valuefield, string displayfield) 
        {
            // Layout is suspended so that the property changes below apply together.
            this.SuspendLayout();
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            if (mapField.listvalues != null && mapField.listvalues.Length > 0)
            {
                this.listvalues = (mapListValue[])mapField.listvalues;
            }
            this.valuefield = valuefield;
            // Without a display field, the value field is also used for display.
            this.displayfield = displayfield == null ? valuefield : displayfield; 
            this.TabStop = true;
            this.Font = FontUtilities.setupFont(mapField);
            this.ResumeLayout(false);
        }

        public SimpleObjectChoiceField()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            // Both colors start as the current back color, so focus changes nothing until
            // setColors or the setters change them.
            focusColor = this.BackColor;
            unFocusColor = this.BackColor;
        }

        
        /// <summary>
        /// this() runs first, so the style and colors are set before the items are added.
        /// </summary>
        public SimpleObjectChoiceField(object[] choices) : this()
        {
            foreach(object obj in choices)
            {
                base.Items.Add(obj);
            }
        }
        
        public SimpleObjectChoiceField(String label, object[] choices, System.Drawing.Font font) : this(choices)
        {
            // A null font keeps the inherited font.
            if (font != null)
            this.Font = font;
        }
        
        public SimpleObjectChoiceField(object[] choices, int initialIndex) : this(choices)
        {
            this.SelectedIndex = initialIndex;
        }

        public SimpleObjectChoiceField(object[] choices, object initialObject) : this(choices)
        {
            this.SelectedItem = initialObject;
        }

        public void setColors(mapColorsCType fieldcolors)
        {
            this.BackColor = mapColorConvert.mapColorToColor(fieldcolors.BackColor);
            this.ForeColor = mapColorConvert.mapColorToColor(fieldcolors.ForeColor);
            this.focusColor = mapColorConvert.mapColorToColor(fieldcolors.FocusColor);
            // The unfocused color follows the newly set back color.
            unFocusColor = BackColor;            
        }

        public void setForeColor(mapColors color)
        {
            this.ForeColor = mapColorConvert.mapColorToColor(color);
            Invalidate();
        }

        public void setBackColor(mapColors color)
        {
            // The color is kept as the unfocused color so that losing focus restores it.
            this.unFocusColor = mapColorConvert.mapColorToColor(color);
            this.BackColor = unFocusColor;
            Invalidate();
        }

        public void setFocusColor(mapColors color)
        {
            focusColor = mapColorConvert.mapColorToColor(color);
            Invalidate();
        }

        public void setChoices(object[] choices) 
        {
            // A null array leaves the existing items unchanged.
            if (choices != null) 
            {
                base.Items.Clear();
                foreach(object obj in choices)
                {
                    base.Items.Add(obj);
                }
            }
        }

        public void setSelectedIndexFromIdValue(object compareTo)
        {
            Logger.monitor("setSelectedIndex");
            this.Text = compareTo.ToString();
            if (listvalues != null)
            {
                int i = 0;
                foreach (mapListValue lv in listvalues)
                {
                    // The match position in listvalues is used as the combo index, so Items must
                    // be in the same order as listvalues.
                    if (compareTo.ToString() == lv.dbname)
                    {
                        this.SelectedIndex = i;
                        return;
                    }
                    i++;
                }
            }
            else
            {
                if (compareTo != null)
                {
                    int i = 0;
                    String s = compareTo.ToString();
                    foreach (object choice in base.Items)
                    {
                        if (choice is BravinixObjectChoiceField.ObjectChoice)
                        {
                            BravinixObjectChoiceField.ObjectChoice oc = (BravinixObjectChoiceField.ObjectChoice)choice;
                            // Matches on the choice's data. Items that are not ObjectChoice still
                            // advance i, keeping it aligned with the Items positions.
                            if (oc.getData() == (s))
                            {
                                this.SelectedIndex = i;
                                return;
                            }
                        }
                        i++;
                    }
                }
            }
        }

        public void setSelectedIndexFromText(object compareTo)
        {
            Logger.monitor("setSelectedIndex");
            this.Text = compareTo.ToString();
            if (listvalues != null)
            {
                int i = 0;
                String s = compareTo.ToString();
                foreach (mapListValue lv in listvalues)
                {
                    if (s == lv.dbname)
                    {
                        this.SelectedIndex = i;
                        return;
                    }
                    i++;
                }
            }
            else
            {
                int i = 0;
                String s = compareTo.ToString();
                foreach (object choice in base.Items)
                {
                    if (choice is BravinixObjectChoiceField.ObjectChoice)
                    {
                        BravinixObjectChoiceField.ObjectChoice oc = (BravinixObjectChoiceField.ObjectChoice)choice;
                        // Unlike setSelectedIndexFromIdValue, this branch matches on the choice's
                        // display string.
                        if (oc.ToString() == (s))
                        {
                            this.SelectedIndex = i;
                            return;
                        }
                    }
                    i++;
                }
            }
        }

        public void addChoice(Object obj) 
        {
            Logger.monitor("addChoice");
            // Contains uses Equals, so an equal object is not added twice.
            if (!base.Items.Contains(obj))
            {
                base.Items.Add(obj);
            }
        }

        public Object[] getChoices() 
        {
            Logger.monitor("getChoices");
            // Returns a copy; changing the array does not change Items.
            Object[] temp = new Object[base.Items.Count];
            for (int i = 0; i < base.Items.Count; i++) {
                temp[i] = base.Items[i];
            }
            return temp;
        }

        public string getText()
        {
            string value = "";
            int selIndex = this.SelectedIndex;
            // An empty string is returned when nothing is selected.
            if (selIndex > -1) {
                value = ((object)base.Items[selIndex]).ToString();
            }        
            return value;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // The focus color is applied after the base handling has run.
            this.BackColor = focusColor;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.BackColor = unFocusColor;
        }
        
        public  void doClick()
        {
            // doClick is not virtual, so a call through a base reference lands here; the type test
            // forwards SearchField to its own picker.
            if (this is SearchField)
            {
                ((SearchField)this).doClick();
            }
            else
            {
                // Opens the native drop-down list.
                SendMessage(this.Handle.ToInt32(), CB_SHOWDROPDOWN, 1, IntPtr.Zero);
            }
        }

        // Should only be called when we are loading the field from the database
        public void setSelectedIndex(Object val)
        {
            // An empty value selects the first item.
            if (string.Empty == val.ToString())
            {
                this.SelectedIndex = 0;
                return;
            }
            int i = 0;
            // The loop has no break, so the last entry matching by database name or text wins. If
            // none matches, i stays 0 and the first item is selected.
            for (int j = 0; j < listvalues.Length; j++)
            {
                if ((listvalues[j].dbname == val.ToString()) ||
                    (listvalues[j].text == val.ToString()))
                {
                    i = j;
                }
            }
            this.SelectedIndex = i;
        }

        public void setSelectedIndex(int val)
        {
            this.SelectedIndex = val;
        }

        /// <summary>
        /// Empty handler; it does nothing.
        /// </summary>
        public void fieldChangeNotify(int context)
        {
        }

        public int getSize()
        {
            return base.Items.Count;
        }

        public int getSelectedIndex()
        {
            return this.SelectedIndex;
        }

        public Object getChoice(int index)
        {
            // There is no bounds check, so an out-of-range index throws
            // ArgumentOutOfRangeException from the item collection.
            return base.Items[index];
        }
    }
}
