/*
 * Shows a boolean field as a square check box to the left of a right-aligned title, and maps its
 * state to two database values: the first list value means checked, the second unchecked. The
 * screen loads row data through the inherited setValue(row, reset), which passes the cell to
 * setValue(object) and keeps this field listening to that row. Row callbacks then reload the value
 * and notify the field list.
 */
using System;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
	public class BravinixCheckBoxField : HorizontalBorderLayoutManager, ScreenFieldInterface, TableChangeListenerInterface, RowChangeListenerInterface
	{
		private mapListValue[] listValues;
		private SimpleCheckBoxField simpleCheckBoxField;
		private static int padding = 2;
		private static int minSimpleCheckBoxFieldWidth = 19;
		private static int CheckBoxHeight = 19;
		private bool read_only;
		private bool initChecked;
		private System.Drawing.Size holdSize;

		public static BravinixCheckBoxField Create(mapField mapfield, ScreenInterface bravinixScreen, int containerWidth)
		{
			return new BravinixCheckBoxField(mapfield, bravinixScreen, containerWidth);
		}

		protected BravinixCheckBoxField(mapField mapfield, ScreenInterface bravinixScreen, int containerWidth): base(mapfield, bravinixScreen, containerWidth)
		{
			// Index 0 holds the value stored when checked and index 1 the value stored when
			// unchecked; getChecked and setValue read both, so the list needs at least two
			// entries.
			this.listValues = mapfield.listvalues;

			int internalWidth = mapfield.getWidth(containerWidth);
			int labelWidth = mapfield.getTitleWidth(internalWidth);
			// This is the state resetField restores; only the exact string "true" starts the box
			// checked.
			this.initChecked = mapfield.value.Equals("true");
			int cbWidth = minSimpleCheckBoxFieldWidth;
			// The label gets the width left after the title and the check box, e.g. 200 - 80 - 19
			// = 101, so its container starts at x = 200 - 101 = 99, flush with the right edge.
			int leftSpace = internalWidth - labelWidth - cbWidth;
			int fieldHeight = System.Math.Max(FontUtilities.resizeHeight_X(mapfield.height_int), CheckBoxHeight);

			this.setLabel(mapfield.title, mapfield.visible, leftSpace, this.Font);
			labelField.TextAlign = System.Drawing.ContentAlignment.TopRight;
			labelField.Parent.Location = new System.Drawing.Point(internalWidth - leftSpace, 0);
			if ((int)this.Font.Size < 8)
			{
				labelField.Top = FontUtilities.resizeHeight_X(2);
			}


			this.simpleCheckBoxField = new SimpleCheckBoxField(mapfield, this.initChecked);
			this.simpleCheckBoxField.Tag = this;
			this.simpleCheckBoxField.Enabled = mapfield.focusable;
			this.simpleCheckBoxField.Top = 0;
			this.Controls.Add(this.simpleCheckBoxField);

		    //blank spae where check box label would be
			FixedWidthLabelField fwl = new FixedWidthLabelField("", visible, 
			   labelWidth, this.Font);
			
			this.Controls.Add(fwl);
			
			this.simpleCheckBoxField.GotFocus += this.gotFocusActionsHandler;

			
			// This assignment goes through the Height property below, which raises the height to
			// at least 30 and resizes the check box to match; the box is then made square and
			// placed just left of the label.
			this.Height = this.simpleCheckBoxField.Height;
			this.simpleCheckBoxField.Left = labelField.Left-this.simpleCheckBoxField.Height;
			this.simpleCheckBoxField.Width =  this.simpleCheckBoxField.Height;
			labelField.Top = (Height - labelField.Height) / 2;

			this.Width = internalWidth;

			this.read_only = mapfield.@readonly || !mapfield.focusable;
			// Sharing this menu lets the popup built in the base class appear on the check box as
			// well.
			this.simpleCheckBoxField.ContextMenu = this.ContextMenu;
			

		}

		public override void setColors(mapColorsCType fieldcolors, mapColorsCType labelColor)
		{
			// The label colour argument is ignored; the base call colours the label and the
			// background from the field colours.
			base.setColors(fieldcolors);
			simpleCheckBoxField.setColors(fieldcolors);

		}

		public override void setForeColor(mapColors color)
		{
			simpleCheckBoxField.setForeColor(color);
			this.Invalidate();
		}

		public override void setBackColor(mapColors color)
		{
			simpleCheckBoxField.setBackColor(color);
			this.Invalidate();
		}
		
		public override void setFocusColor(mapColors color)
		{
			simpleCheckBoxField.setFocusColor(color);
			this.Invalidate();
		}

		public override void resetField()
		{
			Logger.monitor("soec_databind");	
			this.setEditable(!mapfield.@readonly);
			this.simpleCheckBoxField.Checked = initChecked;
			addRowListener(null); // no row data so remove any registered listeners
		}

		public override void setChangeListener(EventHandler listener)
		{

			// A null listener is ignored, and each call adds another handler to CheckStateChanged.
			if (listener != null)
			{
				simpleCheckBoxField.CheckStateChanged += listener;
			}
		}

		public void setChecked(bool ischecked)
		{
			this.simpleCheckBoxField.Checked = ischecked;
		}

		public String getChecked()
		{
			String checkedValue;
			if (this.simpleCheckBoxField.Checked)
			{
				checkedValue = this.listValues[0].dbname;
			}
			else
			{
				checkedValue = this.listValues[1].dbname;
			}

			return checkedValue;
		}


		public override object getValue()
		{
			return getChecked();
		}

		public override void setValue(object value)
		{
			// A null value only reapplies the field's colours and leaves the checked state as it
			// was.
			if (value == null)
			{
				setColors(getMapField().getColors(), getMapField().getDefaultColors());
				return;
			}
			bool isChecked = false;
			// A string that matches neither list value unchecks the box; a value that is not a
			// string makes the cast throw.
			if (((String)(value)).Equals(listValues[0].dbname))
			{
				isChecked = true;
			}
			else if (((String)(value)).Equals(listValues[1].dbname))
			{
				isChecked = false;
			}
			this.setChecked(isChecked);
		}

		public override void setEditable(bool val)
		{
			this.read_only = !val;
		}

		public void onUndisplay()
		{
			if (currentRow != null)
			{
				currentRow.removeListener(this);
			}
		}

		public override void RowFieldChanging(BravinixDataRow row, String fieldChanged, RowChangeListeners.ListenTypes type)
		{
			this.setValue(row, false); // false to not reset field
		}

		public override void RowFieldsChangesComplete(BravinixDataRow row)
		{
			this.getFieldList().processFieldChanged(this);
		}

		public void TableChanged(String table, String parentPkValue)
		{
			// Resets to the initial state, then reloads from the row this field is bound to; with
			// no bound row, the field stays reset.
			setValue(currentRow, true);
		}

		public override void addFieldsToManager(PanelFieldManager mgr, System.EventHandler changelistener, System.EventHandler focusListener)
		{

			if (visible)
			{
				// A hidden field is shrunk to zero and its size is remembered, so a later visible
				// pass restores the old size; the listeners are attached either way.
				if (holdSize != System.Drawing.Size.Empty)
				{
					Size = holdSize;
				}
				mgr.Add(this);
				this.associatedManager = mgr;
			}
			else
			{
				holdSize = this.Size;
				Size = new System.Drawing.Size(0, 0);
			}
			this.GotFocus += focusListener;
			this.setChangeListener(changelistener);
		}

		/// <summary>
		/// This hides the base property, so only callers that use this class's type get the height
		/// rules.
		/// </summary>
		public new int Height
		{
			get
			{
				return base.Height;
			}

			set
			{
				base.Height = calculateHeight(value);
			}
		}

		private int calculateHeight(int value)
		{
			// E.g. value 19, check box 19 and label 14 give 30, the floor; the check box is
			// resized to the result as a side effect.
			int tempValue = Math.Max(value, this.simpleCheckBoxField.Height);
			tempValue = Math.Max(this.labelField.Height, tempValue);
			tempValue = Math.Max(tempValue, 30);
			this.simpleCheckBoxField.Height = tempValue;
			return tempValue;
		}

		/// <summary>
		/// Sends interface calls to the inherited version that also places and shows the validation
		/// icon.
		/// </summary>
		void ScreenFieldInterface.setValidationString(string a)
		{
			setValidationString(a);
		}
	}

}
