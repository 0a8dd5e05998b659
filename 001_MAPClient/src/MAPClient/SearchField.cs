/*
 * Builds a choice field that keeps its own inputChoices array alongside the combo box items. It
 * uses a CustomChoiceField as a full-screen picker. The selection is held as selectedText and
 * selectedIndexNo. getSelectedIndex finds the index again by text, and the getSelectedText and
 * getSelectedObject accessors build on it. Only some constructors create the picker; doClick
 * builds it from the base items when it is missing. Width is the primary screen's working-area
 * width, and height is fixed or taken from the font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class SearchField : SimpleObjectChoiceField
    {
        private String title;
        private Object[] inputChoices;
        public String selectedText;
        /// <summary>
        /// -1 means nothing is selected.
        /// </summary>
        public int selectedIndexNo = -1;
        private int totalLine = 1;
        private CustomChoiceField customFullScreen;
        private EventHook eventHook;
        private int fieldWidth;
        private int fieldHeight;
        private int titleWidth;
        private int titleLine;
        private int stringWidth;
        private int stringLine;
        private Font defaultFont;

        /*------------------------------
        // Constructor class
        -------------------------------*/

        public SearchField()
            : base("", new object[0], null)
        {
            // Uses a regular sans-serif font at the control's current size.
            defaultFont = new System.Drawing.Font(FontFamily.GenericSansSerif, this.Font.Size, FontStyle.Regular);

            // The field spans the full working-area width of the primary screen.
            fieldWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            fieldHeight = 15;

            eventHook = new EventHook(this);
        }

        public SearchField(String title)
            : base(title, new object[0], null)
        {
            this.title = title;
            defaultFont = new System.Drawing.Font(FontFamily.GenericSansSerif, this.Font.Size, FontStyle.Regular);

            fieldWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            fieldHeight = 15;

        }

        public SearchField(String title, Font font)
            : base(title, new Object[0], font)
        {
            this.title = title;
            defaultFont = font;

            fieldWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            // Height follows the font. For example, size 9.6 rounds to 10, and resizeHeight_X(11)
            // is then padded by textPadding on each side.
            fieldHeight = FontUtilities.resizeHeight_X((int)Math.Round(font.Size) + 1) + 2 * Bravinix.ProjectObjectModel.MapGlobal.textPadding;
        }

        public SearchField(String title, Object[] inputChoices)
            : base(title, inputChoices, null)
        {
            this.title = title;
            this.inputChoices = inputChoices;
            
            // Each choice is turned into a string for the picker, so every element must be
            // non-null.
            string[] inarray=new string[inputChoices.Length];
            for (int i = 0; i < inputChoices.Length; i++) {
                inarray[i] = inputChoices[i].ToString();
            }
            // The same choices also reach the base combo box through the base constructor.
            customFullScreen = new CustomChoiceField(title, inarray);
            fieldWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            fieldHeight = 15;

        }

        public void setColors(mapColorsCType color)
        {
            base.setColors(color);
        }
        
        public void setLabel(String title)
        {
            this.title = title;
        }

        public String getLabel()
        {
            return this.title;
        }

        public void setChoices(Object[] inputChoices) 
        {
            this.inputChoices = null;
            this.inputChoices = inputChoices;
            // Only the index is reset; selectedText is kept, so getSelectedIndex can still match
            // the old text in the new list.
            this.selectedIndexNo = -1;
            string[] inarray = new string[inputChoices.Length];
            for (int i = 0; i < inputChoices.Length; i++) {
                inarray[i] = inputChoices[i].ToString();
            }
            this.customFullScreen = null;
            // The picker is rebuilt with the current title and the new strings.
            customFullScreen = new CustomChoiceField(this.title, inarray);
        }

        public Object getChoice(int index)
        {
            // An out-of-range index returns null instead of throwing.
            if (index < 0 || index >= this.inputChoices.Length)
            {
                return null;
            }
            else
            {
                return this.inputChoices[index];
            }
        }

        public void setSelectedIndex(int index)
        {
            // An invalid index is ignored. A valid one needs customFullScreen to exist, from the
            // array constructor, setChoices or doClick.
            if (index >= 0 && index < this.inputChoices.Length)
            {
                this.selectedText = this.inputChoices[index].ToString();
                this.selectedIndexNo = index;
                this.customFullScreen.setSelectedIndex(index);
            }
        }

        public int getSelectedIndex() 
        {
            // With no remembered text, nothing is selected.
            if (this.selectedText == null) 
            {
                return -1;
            }
            for (int i = 0; i < inputChoices.Length; i++) 
            {
                // The first choice with equal text wins. With choices "A", "B", "A", selecting
                // index 2 reports 0.
                if (this.selectedText.CompareTo(this.inputChoices[i].ToString()) == 0) 
                {
                    return i;
                }
            }
            return -1;
        }

        public String getSelectedText()
        {
            // Returns null when no choices were ever supplied, before the index lookup runs.
            if (this.inputChoices == null) 
            {
                return null;
            }
            int index = this.getSelectedIndex();
            if (index <0)
            {
                return null;
            }
            else
            {
                return this.inputChoices[index].ToString();
            }
        }

        public Object getSelectedObject() 
        {
            if (this.inputChoices == null) {
                return null;
            }
            // Same lookup as getSelectedText, but returns the stored object instead of its string.
            int index = this.getSelectedIndex();
            if (index < 0) 
            {
                return null;
            } 
            else 
            {
                return this.inputChoices[index];
            }
        }
        
        /// <summary>
        /// The keyword new hides the base getSize: this one counts inputChoices. A call through a
        /// SimpleObjectChoiceField reference counts the combo items instead.
        /// </summary>
        public new int getSize()
        {
            return this.inputChoices.Length;
        } 

        public void doClick()
        {
            if (this.customFullScreen == null) 
            {
                // When built lazily, the picker takes the base items and current text, hides
                // itself through the callback, and keeps this field as its parent.
                customFullScreen = new CustomChoiceField(this.getText());
                string[] inarray = new string[getChoices().Length];
                for (int i = 0; i < getChoices().Length; i++) {
                    inarray[i] = getChoices()[i].ToString();
                }
                customFullScreen.setChoices(inarray);
                customFullScreen.setCallback(new ObjChoiceForm.Del(customFullScreen.hide));
                customFullScreen.setParent(this);
            }
            // The stored index is pushed to the picker before it is shown; -1 is passed when there
            // is no selection.
            this.customFullScreen.setSelectedIndex(selectedIndexNo);
            this.customFullScreen.show();
        }

        //------------------------------------
        //
        // Implementation of Search Field
        //
        //------------------------------------

        public int getPreferredWidth() 
        {
            return this.fieldWidth;
        }

        public int getPreferredHeight() 
        {
            // Adds one pixel to the stored height.
            return this.fieldHeight+1;
        }

        protected void layout(int arg0, int arg1)
        {
            // The arguments are ignored; the size always comes from the preferred width and
            // height.
            base.Size = new System.Drawing.Size(this.getPreferredWidth(), this.getPreferredHeight());
        }

        // Method implementation of FieldChangeLisnter implementation
        public void fieldChangeNotify(int context)
        {
        }
    }
}
