/*
 * Provides a labelled drop-down or search choice field for a screen. Its choices come from fixed
 * list values, from a lookup table that constraint fields may filter, or from a table nested in
 * the row selected in another choice field. The constructor builds the edit control, a hidden
 * label that stands in for it when read-only, and a BorderField to its right that holds the
 * validation icon. ScreenInit registers this field with its constraint and link fields. Those
 * fields later call refreshConstrain, which rebuilds the list on the UI thread through resetField
 * and reselects the last stored value. getValue turns the selection into the stored data value
 * rather than the displayed text.
 */
using System;
using System.Collections.Generic;
using Bravinix.ProjectObjectModel;
using System.Windows.Forms;
using System.Drawing;

namespace MAPClient
{
	public class BravinixObjectChoiceField : HorizontalBorderLayoutManager, ScreenFieldInterface, TableChangeListenerInterface, RowChangeListenerInterface
	{
		/// <summary>
		/// Re-applied in addFieldsToManager only when it has been set to something other than
		/// Size.Empty.
		/// </summary>
		private Size holdSize = Size.Empty;
		/**
		 * inserted at top of list used for first row if required
		 */
		private string emptyListSelectValue;
		private string lookuptable;
		private string lookupdatafield;
		private string lookupdisplayfield;
		private mapConstraintTypes constraintType;
        private mapListValue[] listValues;
        private mapConstraint[] constraints;
		private bool allowEmpty;
		private SimpleObjectChoiceField editField;
		private FixedWidthLabelField nonEditable;
		/// <summary>
		/// Marks a search list whose base lookup table reports itself as oversized.
		/// </summary>
		private bool largeTable;
		public static BravinixObjectChoiceField Create(mapField mapfield, ScreenInterface bravinixScreen, int containerWidth)
		{
			return new BravinixObjectChoiceField(mapfield, bravinixScreen, containerWidth);
		}
        protected BravinixObjectChoiceField(mapField mapfield, ScreenInterface bravinixScreen, int containerWidth) : base(mapfield, bravinixScreen, containerWidth)
		{

            listValues = mapfield.listvalues;
			lookuptable = mapfield.lookuptable;
			lookupdatafield = mapfield.lookupdatasource;
			lookupdisplayfield = mapfield.lookupdisplayfield;
			constraintType = mapfield.constrainttype;
			if (mapfield.constraints != null)
			{
				constraints = mapfield.constraints;
				constraintFields = new Dictionary<mapConstraint, ScreenFieldInterface>();
			}
			// Registering for table changes makes TableChanged reload the value when the lookup
			// table changes.
			if (lookuptable != null && (!(lookuptable == "")))
			{
				Listeners.addTableChangeListener(this, lookuptable);
			}
			allowEmpty = mapfield.allowEmpty;
			// Search lists use a SearchField. For base-choice lookups, the list also checks up
			// front whether the table is oversized.
			if (mapfield.listtype == mapListTypes.search)
			{
				if (constraintType == mapConstraintTypes.basechoice)
				{
					AppInstance appInstance = getFieldList().getAppInstance();
					BravinixDataTable dataTable = appInstance.getDataTable(lookuptable);
					if (dataTable != null && dataTable.isOverSizedTable())
					{
						largeTable = true;
					}
				}
				editField = new SearchField(mapfield.title);
			}
			else
			{
				editField = new SimpleObjectChoiceField(mapfield, null, lookupdatafield, lookupdisplayfield);
			}
			emptyListSelectValue = mapfield.emptyListSelection;
			if (mapfield.constraints != null)
			{
				constraints = mapfield.constraints;
			}
			sorted = mapfield.sortlist;
			int fieldWidthM = mapfield.getWidth(containerWidth);
			int titleWidth = mapfield.getTitleWidth(fieldWidthM);
            Controls.Add(editField);
            editField.Left = titleWidth;
			setLabel(mapfield.title, mapfield.visible, titleWidth, Font);
            editField.Enabled = mapfield.focusable;
            labelField.TextAlign = ContentAlignment.MiddleRight;
            
            // The edit control uses the container font one point larger.
            editField.Font = new Font(this.Font.Name, this.Font.Size + 1, this.Font.Style);
            editField.Width = fieldWidthM - titleWidth;
            //Make the height a tiny bit bigger, specifically for the PPC 2003 compact CM2E.  
            editField.Height = FontUtilities.resizeHeight_X((int)Math.Round((double)editField.Font.Size) + 1) + 2 * MapGlobal.textPadding + FontUtilities.resizeHeight_X(1);
            editField.Tag = this;

            nonEditable = new FixedWidthLabelField(Font);
            nonEditable.Font = Font;
            nonEditable.Tag = editField.Tag;
            nonEditable.BorderStyle = mapfield.border ? BorderStyle.FixedSingle : BorderStyle.None;
            nonEditable.Size = editField.Size;
            nonEditable.Visible = false;
            nonEditable.Left = editField.Left;
            nonEditable.Width = editField.Width;

            nonEditable.Top = FontUtilities.resizeHeight_X(1);
            Controls.Add(nonEditable.Control);

            // Keeps the read-only label's text equal to the current selection's display text.
            editField.SelectedIndexChanged += new EventHandler(readOnlyEventHandler);
            editField.GotFocus += new EventHandler(gotFocusActionsHandler);

			Height = labelField.Height;
			Width = fieldWidthM;
			// ReadOnly only acts when its value changes. Because read_only starts false, this line
			// only swaps in the label when the field is read-only or not focusable.
			ReadOnly = mapfield.@readonly || !mapfield.focusable;

			editField.ContextMenu = ContextMenu;
			// The border-and-icon control is placed just right of the edit control, so it must be
			// created after the edit control's width is final.
			border = new BorderField(Height);
			Controls.Add(border);
			border.Location = new Point(editField.Right, 0);

            // A mouse-down on the edit control is forwarded to its doClick.
            eventHook = new EventHook(editField);
            eventHook.MouseDown+=new MouseEventHandler(SearchField_Click);
		}
        protected void SearchField_Click(object sender, EventArgs e)
        {
            editField.doClick();
        }

        EventHook eventHook;
        public void readOnlyEventHandler(object sender, EventArgs e)
        {
            nonEditable.Text = getText();
        }

		private Dictionary<mapConstraint, ScreenFieldInterface> constraintFields = new Dictionary<mapConstraint, ScreenFieldInterface>();

		object storedValue = null;
		/// <summary>
		/// Runs after all fields of the screen exist, because it looks up constraint and link
		/// fields by id. Constraint fields that are not found are left out of constraintFields.
		/// </summary>
		public override void ScreenInit()
		{
			if (constraints != null)
			{
				for (int i = 0; i < constraints.Length; i++)
				{
					mapConstraint cons = constraints[i];
					ScreenFieldInterface cField = getFieldList().getBravinixField(cons.constraintfield);
					if (cField != null)
					{
						constraintFields[cons] = cField;
						cField.addToConstrainedListeners(this);
					}
				}
			}

			if (getMapField().lookuplistfield != null)
			{
                try
                {
                    lookupList = (BravinixObjectChoiceField)getFieldList().getField(getMapField().lookuplistfield);
                    if (lookupList == null)
                    {
                        Logger.error("Field not found " + getMapField().lookuplistfield);
                    }
                    lookupList.addToConstrainedListeners(this);
                }
                catch (Exception e)
                {
                    Logger.error("Error setting lookup list field");
                }
			}
		}

        
		BravinixObjectChoiceField lookupList = null;

		/// <summary>
		/// Runs the rebuild once for each constraint that names the changed field. For a
		/// link-to-list field, it runs once whenever a linked list exists. Invoke marshals the call
		/// onto the control's UI thread and waits for it.
		/// </summary>
		public void refreshConstrain(ScreenFieldInterface fld)
		{
			Logger.monitor("refreshConstrain " + getMapField().id);
			if (constraints != null)
			{
				ScreenFieldList list = getFieldList();
				foreach (mapConstraint cons in constraints)
				{
					if (cons.constraintfield == fld.getMapField().id)
					{
						refreshConstrainCallBack del = new refreshConstrainCallBack(refreshConstrainCallBackFunc);
						Invoke(del, new object[] { list, fld });
					}
				}
			}
			else if (constraintType == mapConstraintTypes.linktolistfield && lookupList != null)
			{
				ScreenFieldList list = getFieldList();
				refreshConstrainCallBack del = new refreshConstrainCallBack(refreshConstrainCallBackFunc);
                Invoke(del, new object[] { list, fld });
			}
		}
		private delegate void refreshConstrainCallBack(ScreenFieldList fieldList, ScreenFieldInterface fld);
		/// <summary>
		/// Field-change notifications are inhibited while the list is rebuilt and the stored value
		/// is reapplied. Otherwise the intermediate selections would be reported as user edits.
		/// Only a value that differs afterwards is recorded and reported through fieldChanged.
		/// </summary>
		private void refreshConstrainCallBackFunc(ScreenFieldList fieldList, ScreenFieldInterface fld)
		{
			try
			{
				object oldValue = getValue();
				fieldList.setInhibitFieldChanges(true);
				resetField();
				setValue(storedValue);
				fieldList.setInhibitFieldChanges(false);
				object newValue = getValue();
				if (oldValue != newValue)
				{
					storedValue = newValue;
					getFieldList().fieldChanged(editField, 0);
				}
			}
			catch (Exception e)
			{
				Logger.error("exception in refreshconstrain", e);
			}
		}

		private bool sorted = true;
        public override void setColors(mapColorsCType fieldcolors, mapColorsCType labelColor)
        {
            base.setColors(labelColor);
            editField.setColors(fieldcolors);
            nonEditable.ForeColor = mapColorConvert.mapColorToColor(fieldcolors.forecolor);
            nonEditable.BackColor = mapColorConvert.mapColorToColor(fieldcolors.backcolor);
          }

        public override void setForeColor(mapColors color)
        {
            nonEditable.ForeColor = mapColorConvert.mapColorToColor(color);
            Invalidate();
        }

        public override void setBackColor(mapColors color)
        {
            nonEditable.BackColor = mapColorConvert.mapColorToColor(color);
            Invalidate();
        }

        public override void setFocusColor(mapColors color)
        {
            Invalidate();
        }
		/// <summary>
		/// Choices come from one source, checked in this order: fixed list values, then a
		/// base-choice lookup table, then a table linked from another list field. For example, list
		/// values A and B with allowEmpty and a placeholder of "--" give "--", A, B, with index 0
		/// selected.
		/// </summary>
		public override void resetField()
		{
            Logger.monitor("soec_databind");
            setEditable(!mapfield.@readonly);
			if (listValues != null)
			{
                object[] temp = new object[listValues.Length];
				int index = 0;
				foreach (mapListValue lv in listValues)
				{
					temp[index] = lv.text;
					index++;
				}
				if (allowEmpty && emptyListSelectValue != null)
				{
					object[] orig = temp;
					temp = new object[orig.Length + 1];
					temp[0] = emptyListSelectValue;
					Array.Copy(orig, 0, temp, 1, orig.Length);
				}
				editField.setChoices(temp);
				editField.setSelectedIndex(0);
			}
			else if (constraintType == mapConstraintTypes.basechoice)
			{
				if (lookuptable != null && !lookuptable.Equals(""))
				{
					try
					{
						AppInstance appInstance = (getScreenInterface()).getAppInstance();
                        BravinixDataTable dataTable = appInstance.getDataTable(lookuptable);
                        if (dataTable == null)
						{
							Logger.log("no lookup table");
							return;
						}
                        BravinixDataRow[] rows = null;
						// For an oversized search table, constrainValueRows returns an empty
						// array, so the list holds at most the empty placeholder.
						if (mapfield.listtype == mapListTypes.search && dataTable.isOverSizedTable())
						{
							rows = constrainValueRows(dataTable);
							largeTable = true;
						}
						else if (constraints == null)
						{
							rows = dataTable.getDistinctRows(lookupdatafield, sorted, lookupdisplayfield);
						}
						else
						{
							rows = constrainValueRows(dataTable);
						}
						loadRows(rows);
					}
					catch (Exception e)
					{
						Logger.error("objchoice.databind " + e.ToString());
					}
				}
			}
			else if (constraintType == mapConstraintTypes.linktolistfield)
			{
				try
				{
                    if (lookupList == null)
                    {
                        Logger.error("lookuplist was null" + getMapField().lookuplistfield);
                        return;
                    }
                    BravinixDataRow selectedRow = lookupList.getSelectedRow();
					// With nothing selected in the linked list, this list is emptied, apart from a
					// placeholder when allowEmpty is set.
					if (selectedRow == null)
					{
						(editField).setSelectedIndex(0);
						BravinixDataRow[] rows = new BravinixDataRow[0];
						loadRows(rows);
						return;
					}
					// In the linked list's selected row, the cell named after lookuptable holds a
					// nested table, whose rows become this list's choices.
					BravinixDataTable table = (BravinixDataTable)(selectedRow.getCellData(lookuptable));
					if (table == null)
					{
						return;
					}
					BravinixDataRow[] rows1 = table.getRows();
					loadRows(rows1);
				}
				catch (Exception e)
				{
					Logger.error("objchoice.databind " + e.ToString());
				}
			}
			// Colours are reapplied after every rebuild. Returning early on a missing table or
			// lookup list skips this step.
			setColors(getMapField().getColors(), getMapField().getDefaultColors());
			addRowListener(null);
		}

        /// <summary>
        /// Returns null when nothing is selected, for the string placeholder, and for plain entries
        /// such as fixed list values. Only ObjectChoice entries carry a row.
        /// </summary>
        private BravinixDataRow getSelectedRow()
		{
			object selected = null;
			int item = editField.getSelectedIndex();
			if (item == -1)
			{
				return null;
			}
			selected = editField.getChoice(item);
			if (IsEmpty(selected))
			{
				return null;
			}
			if (selected is ObjectChoice)
			{
				return ((ObjectChoice)selected).getRow();
			}
			return null;
		}

		/// <summary>
		/// A list entry pairing the text shown, which ToString returns for display, with the data
		/// value that getValue returns, plus the source row.
		/// </summary>
		public class ObjectChoice
		{
			private string displaydata;
			private string data;
            private BravinixDataRow row;
            public ObjectChoice(BravinixDataRow row, string displaydata, string data)
			{
				this.displaydata = displaydata;
				this.data = data;
				this.row = row;
			}
			public override string ToString()
			{
				return displaydata;
			}
			public string getData()
			{
				return data;
			}
            public BravinixDataRow getRow()
			{
				return row;
			}
		}
        /// <summary>
        /// With allowEmpty, slot 0 holds a placeholder ObjectChoice whose data is "". The rows then
        /// shift by one, so 3 rows fill slots 1 to 3. IsEmpty only matches strings, so getValue
        /// returns "" for this placeholder, not null.
        /// </summary>
        private void loadRows(BravinixDataRow[] rows)
		{
			int rowLength = rows.Length;
			ObjectChoice[] sel;
			int start = 0;
			if (allowEmpty)
			{
				sel = new ObjectChoice[rowLength + 1];
				sel[0] = new ObjectChoice(null, emptyListSelectValue == null ? "" : emptyListSelectValue, "");
				start = 1;
			}
			else
			{
				sel = new ObjectChoice[rowLength];
			}
			int ndx = 0;
			for (int i = start; i < sel.Length; i++)
			{
				BravinixDataRow tr = rows[ndx];
				sel[i] = new ObjectChoice(tr, (string)tr.getCellData(lookupdisplayfield), (string)tr.getCellData(lookupdatafield));
				ndx++;
			}
			editField.setChoices(sel);
			if (sel.Length > 0)
			{
				editField.setSelectedIndex(0);
			}
		}
        /// <summary>
        /// Each constraint first receives its constraint field's current value as a string. The
        /// value is null when the field is empty or reading it throws. Oversized tables always
        /// yield an empty array.
        /// </summary>
        private BravinixDataRow[] constrainValueRows(BravinixDataTable dataTable)
		{
            BravinixDataRow[] ret = new BravinixDataRow[0];
			if (constraints == null)
			{
				if (!dataTable.isOverSizedTable())
				{
					ret = dataTable.getRowsSorted();
				}
			}
			else
			{
				foreach (mapConstraint cons in constraints)
				{
					// The constraint fields are the ones ScreenInit registered in
					// constraintFields.
					ScreenFieldInterface cField = constraintFields[cons];
					object v = null;
					try
					{
						v = cField.getValue();
					}
					catch (Exception e){}
					cons.constraintFieldValue = null;
					if (v != null)
					{
						cons.constraintFieldValue = v.ToString();
					}
				}
				try
				{
					if (!dataTable.isOverSizedTable())
					{
						ret = dataTable.getRowsFiltered(constraints, lookupdatafield, mapfield.sortlist, lookupdisplayfield);
					}
				}
				catch (Exception e)
				{
					Logger.log("objchoice.constrain " + e.ToString());
				}
			}
			return ret;
		}

		/// <summary>
		/// Adds the field to its manager and attaches the focus listener and change listener to the
		/// edit control.
		/// </summary>
		public override void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener,EventHandler focusListener)
		{
            if (holdSize != Size.Empty)
			{
				Size = holdSize;
			}
			mgr.Add(this);
			associatedManager = mgr;
            editField.GotFocus += focusListener;
			setChangeListener(changelistener);
		}

        /// <summary>
        /// A null listener is ignored. Otherwise it hears both selection and text changes.
        /// </summary>
        public override void setChangeListener(EventHandler listener)
        {
            if (listener != null)
            {
                editField.SelectedIndexChanged += listener;
                editField.TextChanged += listener;
            }
        }

        /// <summary>
        /// Returns the display text of the selection, or null when there is no selection or the
        /// placeholder is selected.
        /// </summary>
        public string getText()
        {
            int item = editField.getSelectedIndex();
            if (item == -1)
            {
                return null;
            }
            object selected = editField.getChoice(item);
            if (IsEmpty(selected))
            {
                return null;
            }
            return selected.ToString();
        }

        public void setText(string text)
        {
            editField.setSelectedIndex(text);
        }

		/// <summary>
		/// Resolution order: no selection gives null; a null entry gives the typed text; the
		/// placeholder gives null; an ObjectChoice gives its data; a fixed list value gives its
		/// dbname, so a value shown as "Yes" with dbname "Y" returns "Y"; otherwise the text.
		/// </summary>
		public override object getValue()
		{
			object selected = null;
			int item = editField.getSelectedIndex();
			if (item == -1)
			{
				return null;
			}
			selected = editField.getChoice(item);
            if (selected == null) return editField.Text;
			if (IsEmpty(selected))
			{
				return null;
			}
			if (selected is ObjectChoice)
			{
				return ((ObjectChoice)selected).getData();
			}
			if (listValues != null)
			{
				string text = selected.ToString();
				foreach (mapListValue lv in listValues)
				{
					if (lv.text == text)
					{
						return lv.dbname;
					}
				}
			}
			return selected.ToString();
		}

		public override void setValue(object value)
		{
			// The value is stored before the null check so that refreshConstrain can reselect it
			// after a rebuild, even when it was not found in the old list.
			storedValue = value;
			if (value == null)
			{
				return;
			}
			if (IsEmpty(value))
			{
				editField.setSelectedIndex(0);
				return;
			}
			editField.setSelectedIndex(value);
		}
		/// <summary>
		/// True only for a string equal to the placeholder, and only when empty selection is
		/// allowed.
		/// </summary>
		private bool IsEmpty(object obj)
		{
			return allowEmpty && emptyListSelectValue != null && (obj is string) && obj.ToString() == emptyListSelectValue;
		}
		private bool read_only = false;
		public bool ReadOnly
		{
			get
			{
				return read_only;
			}
			set
			{

				if (read_only != value && value)
				{
					read_only = value;
					base.Height = calculateHeight(nonEditable, 0);
					nonEditable.Visible = isControlVisible();
					editField.Visible = false;
				}
				else if (read_only != value && !value)
				{
					read_only = value;
					base.Height = calculateHeight(editField, 0);
					editField.Visible = isControlVisible();
					nonEditable.Visible = false;
				}

			}
		}

        public override void setEditable(bool val)
        {
            ReadOnly = !val;
        }
		/// <summary>
		/// Height is derived from the edit control, and the read-only label is kept the same
		/// height.
		/// </summary>
		public new int Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = calculateHeight(editField, value);
				nonEditable.Height = base.Height;
			}
		}

		/// <summary>
		/// Stops row-change notifications for the row this field is bound to.
		/// </summary>
		public void onUndisplay()
		{
			if (currentRow != null)
			{
				currentRow.removeListener(this);
			}
		}

        public override void RowFieldChanging(BravinixDataRow row, string fieldChanged, RowChangeListeners.ListenTypes type)
		{
			setValue(row, false);
		}

		public override void RowFieldsChangesComplete(BravinixDataRow row)
		{
			getFieldList().processFieldChanged(this);
		}

		public void TableChanged(string table, string parentPkValue)
		{
			setValue(currentRow, true);
		}

		/// <summary>
		/// The label takes the title width for the new container width. The edit control gets the
		/// rest, less 10.
		/// </summary>
		public new void updateContainerWidth(int width, int height)
		{
			containerWidth = width;
			Width = getPreferredWidth();

			labelField.Width = mapfield.getTitleWidth(Width);
            editField.Left = labelField.Width;
            editField.Width = getPreferredWidth() - labelField.Width - 10;
			Invalidate();
		}

        void ScreenFieldInterface.setValidationString(string a)
        {
            setValidationString(a);
        }

    }
}
