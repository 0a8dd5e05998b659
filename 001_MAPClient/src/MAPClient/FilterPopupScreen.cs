/*
 * Builds a full-screen dialog that sets a filter on one column of a BravinixGrid and passes the
 * result back to the grid. The constructor reads the grid's current filter and then lays out one
 * of two forms. Text columns get a text box and an operator list, and Ok runs accept, which sends
 * the text (or "%" when empty) and an operator token to grid.setFilter. Date, datetime and time
 * columns get from/to pickers, and Ok runs acceptDate, which sends the two bounds as Java ticks. A
 * tap and hold on the text box swaps it for a drop-down of the supplied values, and picking one
 * copies that value back into the text box.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace MAPClient{
	public class FilterPopupScreen : Form {
        /// <summary>
        /// Context menu with no items whose popup only runs the given delegate. base.OnPopup is not
        /// called, so handlers on the Popup event are never raised.
        /// </summary>
        private class ClickAndHoldEvent : ContextMenu {
            private ActionDelegate del;
            public ClickAndHoldEvent(ActionDelegate del) {
                this.del = del;
            }

            protected override void OnPopup(System.EventArgs e) {
                del();
            }
        }

        /// <summary>
        /// Sent with wParam 1 through the Coredll SendMessage import, this opens the combo box's
        /// list without the user tapping it.
        /// </summary>
        private const uint CB_SHOWDROPDOWN = 0x14F;
        [DllImport("Coredll.dll", EntryPoint = "SendMessage", SetLastError = true)]
        private static extern Int32 SendMessage(IntPtr hWnd, uint msg, Int32 wParam, Int32 lParam);
		public delegate void ActionDelegate();

        private Panel dialogFieldManager = new System.Windows.Forms.Panel();
        private ComboBox selectableFilter;
        private ComboBox selectableOperator;
        private string filterField;
        private BravinixGrid grid;
        private TextBox editableFilter;
        private EventHook eventHook;
		private Button okbutton;
		private Button clearButton;
		private DateTimePicker fromDate;
		private DateTimePicker toDate;
		private DateTimePicker fromTime;
		private DateTimePicker toTime;
		private Bravinix.ProjectObjectModel.mapFieldDefType type;
		private Label fromDateLbl;
		private Label toDateLbl;
		private Label question;
        private string filterOperator;
        /// <summary>
        /// The order must match the items added to selectableOperator, because SelectedIndex
        /// indexes straight into this array. For example, index 2 ("is not") becomes "isnot".
        /// Changing one list without the other maps every later choice to the wrong token.
        /// </summary>
        private string[] operatorStrs = { "None", "is", "isnot", "startswith", "endswith", "contains", "notcontains" };


		/// <summary>
		/// One flag per from/to pair, toggled by swapValues so that a value copied into the partner
		/// picker is not copied straight back.
		/// </summary>
		private bool fromDateTimeChange = true;
		private bool toDateTimeChange = true;

        public string FilterField
        {
            get
            {
                return filterField;
            }
        }

        public string FilterData{
            get{
                return editableFilter.Text;
            }
        }

        /// <summary>
        /// An empty box becomes "%", the same value the constructor reads as "no current filter".
        /// </summary>
        private string _response {
            get {
                if (editableFilter.Text == "") {
                    return "%";
                }
                else {
                    return editableFilter.Text;
                }
            }
        }
		
		/// <summary>
		/// The label argument is always replaced with text built from the grid's filter. The values
		/// fill the drop-down. A dateFrom or dateTo equal to DateTime.MinValue means that bound is
		/// not set.
		/// </summary>
		public FilterPopupScreen(Object[] values, string label, BravinixGrid grid, string curFilter, string filterField, DateTime dateFrom, DateTime dateTo){
			Owner = (BravinixPanelScreen)grid.getScreenInterface();
            string filterBy = grid.getFilterBy();
            // A null filterBy or a "%" filter both mean nothing is filtered yet.
            if (filterBy == null || curFilter.Equals("%")) {
                label = "Current filter: None";
            }
            else {
                // Drops everything up to and including the first dot. For example, "ORDERS.STATUS"
                // shows "STATUS". With no dot, IndexOf returns -1, the start becomes 0, and the
                // whole name is kept.
                label = "Current filter: \"" + curFilter + "\" in " + filterBy.Substring(filterBy.IndexOf(".")+1);
            }
            this.grid = grid;
            this.filterField = filterField;

			// The form fills the working area, and the panel is sized to match before it is docked
			// to fill at the end.
			Size = Screen.PrimaryScreen.WorkingArea.Size;

            dialogFieldManager.Height = Height;
            dialogFieldManager.Width = Width;

            question = new Label();
            question.Text = label;
            question.Width = Screen.PrimaryScreen.WorkingArea.Width - 10;
            question.Height = 30;
            question.Left = 5;

			SeparatorField separator = new SeparatorField();
			separator.Location = new Point(0, question.Bottom + 2);
			separator.Width = Width;

            editableFilter = new TextBox();
            editableFilter.Width = dialogFieldManager.Width;
            // Opening the context menu (a tap and hold) runs LaunchComboBox instead of showing a
            // menu.
            editableFilter.ContextMenu = new ClickAndHoldEvent(new ActionDelegate(LaunchComboBox));
            editableFilter.Width = Width - editableFilter.Left - 2;
                      
            selectableFilter = new ComboBox();
            selectableFilter.Items.Add("None");
            selectableFilter.SelectedIndex = 0;
            selectableFilter.Width = dialogFieldManager.Width;
            selectableFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            selectableFilter.Visible = false;
            // The handler is attached after the "None" item is selected, so that first selection
            // does not copy "None" into the text box.
            selectableFilter.SelectedIndexChanged += new EventHandler(selectableFilter_SelectedIndexChanged);
            selectableFilter.Width = Width - selectableFilter.Left - 2;
            // Starts at 1 because item 0 is "None". Selecting a matching value here already raises
            // selectableFilter_SelectedIndexChanged, which copies it into the text box. A value is
            // matched only when the current filter is on this column and its text equals
            // curFilter.
            int index = 1;
            foreach (Object value in values) {
                selectableFilter.Items.Add(value);
                if (filterBy != null && filterBy.ToUpper().Equals(filterField.ToUpper()) && value.ToString() == curFilter) {
                    selectableFilter.SelectedIndex = index;
                }
                index++;
            }

			Label filterLbl = new Label();
			filterLbl.Text = "New Filter: ";
			filterLbl.Height = editableFilter.Height;
            // Prefills the box only when the active filter is on this same column and is a real
            // value, not "%".
            if (filterBy != null && filterBy.ToUpper().Equals(filterField.ToUpper())) {
                if (curFilter != null && !curFilter.Equals("%")) {
                    editableFilter.Text = curFilter;
                }
            }
            // Label width is the measured text plus 10 pixels of padding, so the input beside it
            // starts right after the text.
            filterLbl.Width = 10 + (int) CreateGraphics().MeasureString(filterLbl.Text, filterLbl.Font).Width;

            selectableOperator = new ComboBox();
            selectableOperator.Items.Add("None");
            selectableOperator.Items.Add("is");
            selectableOperator.Items.Add("is not");
            selectableOperator.Items.Add("starts with");
            selectableOperator.Items.Add("ends with");
            selectableOperator.Items.Add("contains");
            selectableOperator.Items.Add("not contains");
            // No item is selected at first, so filterOperator stays null unless the user picks an
            // operator.
            selectableOperator.SelectedIndexChanged += new EventHandler(selectableOperator_SelectedIndexChanged);

            selectableOperator.Height = editableFilter.Height;

            Label operatorLbl = new Label();
            operatorLbl.Text = "Operator: ";
			operatorLbl.Height = editableFilter.Height;
            operatorLbl.Width = 10 + (int)CreateGraphics().MeasureString(operatorLbl.Text, operatorLbl.Font).Width;
            operatorLbl.Visible = true;

			okbutton = new Button();
			okbutton.Text = "Ok";
			okbutton.Font = Font;
			okbutton.Height = 20;
			

			// Rows stack down from the separator with 2-pixel gaps. Inputs start at their label's
			// right edge and run to 2 pixels short of the form's edge.
			filterLbl.Top = separator.Bottom + 2;
			editableFilter.Top = filterLbl.Top;
            selectableFilter.Top = filterLbl.Top;
            filterLbl.Left = 5;
            editableFilter.Left = filterLbl.Right;
            selectableFilter.Left = filterLbl.Right;
            editableFilter.Width = Width - editableFilter.Left - 2;
            selectableFilter.Width = Width - selectableFilter.Left - 2;

            operatorLbl.Top = filterLbl.Bottom + 2;
            selectableOperator.Top = operatorLbl.Top;
            operatorLbl.Left = 5;
            selectableOperator.Left = operatorLbl.Right;
            selectableOperator.Width = Width - selectableOperator.Left - 2;
    
            okbutton.Top = operatorLbl.Bottom + 2;
            okbutton.Left = (Width - okbutton.Width) / 2;
            okbutton.Height = (int)(okbutton.Height * FontUtilities.ResizeHeightFactor);

			// The column type picks the form: date, datetime and time columns get pickers and
			// acceptDate, while every other type gets the text form and accept.
			type = grid.getGridDescriptor().getColumnType(filterField);

			if (type == Bravinix.ProjectObjectModel.mapFieldDefType.date
				|| type == Bravinix.ProjectObjectModel.mapFieldDefType.datetime
				|| type == Bravinix.ProjectObjectModel.mapFieldDefType.time) {

					fromDate = new DateTimePicker();
					toDate = new DateTimePicker();
					fromTime = new DateTimePicker();
					toTime = new DateTimePicker();

                    fromTime.Format = DateTimePickerFormat.Time;
                    toTime.Format = DateTimePickerFormat.Time;
					fromTime.Visible = false;
					toTime.Visible = false;

					fromDate.Height = (int)(fromDate.Height * FontUtilities.ResizeHeightFactor);
					toDate.Height = (int)(toDate.Height * FontUtilities.ResizeHeightFactor);
					fromTime.Height = (int)(fromTime.Height * FontUtilities.ResizeHeightFactor);
					toTime.Height = (int)(toTime.Height * FontUtilities.ResizeHeightFactor);

					// Handlers are attached before the values are set, so any of the assignments
					// below that changes a value already runs swapValues.
					fromDate.ValueChanged += new EventHandler(fromDate_ValueChanged);
					fromTime.ValueChanged += new EventHandler(fromTime_ValueChanged);
					toDate.ValueChanged += new EventHandler(toDate_ValueChanged);
					toTime.ValueChanged += new EventHandler(toTime_ValueChanged);

					DateTime now = DateTime.Now;
					fromDate.Value = now;
					toDate.Value = now;
					fromTime.Value = now;
					toTime.Value = now;

					fromDateLbl = new Label();
					toDateLbl = new Label();
					clearButton = new Button();

					fromDateLbl.Text = "From: ";
					toDateLbl.Text = "To: ";
					clearButton.Text = "Clear Filtering";

					fromDateLbl.Height = (int)(fromDateLbl.Height * FontUtilities.ResizeHeightFactor);
					toDateLbl.Height = (int)(toDateLbl.Height * FontUtilities.ResizeHeightFactor);
					clearButton.Height = (int)(clearButton.Height * FontUtilities.ResizeHeightFactor);

					fromDate.ShowUpDown = true;
					toDate.ShowUpDown = true;

                    // Restores the previous range only when the existing filter is on this column,
                    // and each bound only if it is not MinValue.
                    if (filterBy != null && filterBy.ToUpper().Equals(filterField.ToUpper()))
                    {
                        if (dateFrom != DateTime.MinValue)
                        {
                            fromDate.Value = dateFrom;
                            fromTime.Value = dateFrom;
                        }

                        if (dateTo != DateTime.MinValue)
                        {
                            toDate.Value = dateTo;
                            toTime.Value = dateTo;
                        }
                    }

                    // A date column shows two date pickers. A datetime column also shows the time
                    // pickers. A time column reuses the date pickers in Time format and keeps the
                    // separate time pickers hidden.
                    switch (type)
                    {
					    case Bravinix.ProjectObjectModel.mapFieldDefType.date:
						    fromDate.Format = DateTimePickerFormat.Short;
						    toDate.Format = DateTimePickerFormat.Short;
						    break;
					    case Bravinix.ProjectObjectModel.mapFieldDefType.datetime:
						    fromDate.Format = DateTimePickerFormat.Short;
						    toDate.Format = DateTimePickerFormat.Short;
						    fromTime.Visible = true;
						    toTime.Visible = true;
						    break;
					    case Bravinix.ProjectObjectModel.mapFieldDefType.time:
						    fromDate.Format = DateTimePickerFormat.Time;
						    toDate.Format = DateTimePickerFormat.Time;
						    break;
					    default:
						    break;
                    }

					Graphics graph = this.CreateGraphics();

					fromDateLbl.Width = (int)(graph.MeasureString(fromDateLbl.Text, fromDateLbl.Font).Width) + 2;
					fromDateLbl.Left = 5;
					fromDate.Left = fromDateLbl.Right + 2;

					fromDateLbl.Top = separator.Bottom + 2;
					fromDate.Top = fromDateLbl.Top;
					
					fromDate.Width = Width - fromDate.Left - 5;

					fromTime.Left = fromDate.Left;
					fromTime.Top = fromDate.Bottom + 2;
					fromTime.Width = fromDate.Width;

					toDateLbl.Width = fromDateLbl.Width;
					toDateLbl.Left = 5;
					toDate.Left = fromDate.Left;

					toDateLbl.Top = fromTime.Bottom + 2;
					toDate.Top = toDateLbl.Top;
					
					toDate.Width = Width - toDate.Left - 5;

					toTime.Top = toDate.Bottom + 2;
					toTime.Left = toDate.Left;
					toTime.Width = toDate.Width;
					
					clearButton.Top = toTime.Bottom + 2;
					okbutton.Top = clearButton.Top;
					clearButton.Width = (int)(graph.MeasureString(clearButton.Text, clearButton.Font).Width) + 10;
					// Splits the width left over by the two buttons into three equal gaps. For
					// example, a width of 240 with buttons of 75 and 100 gives a spacing of 21: Ok
					// sits at 21 and Clear at 75 + 42 = 117.
					int spacing = (Width - (okbutton.Width + clearButton.Width)) / 3;
					okbutton.Left = spacing;
					clearButton.Left = okbutton.Width + spacing * 2;

					dialogFieldManager.Controls.Add(fromDateLbl);
					dialogFieldManager.Controls.Add(fromDate);
					dialogFieldManager.Controls.Add(fromTime);
					dialogFieldManager.Controls.Add(toDateLbl);
					dialogFieldManager.Controls.Add(toDate);
					dialogFieldManager.Controls.Add(toTime);
					dialogFieldManager.Controls.Add(clearButton);
                    // The text-filter controls are still added to the panel below, but they stay
                    // hidden on this path.
                    selectableFilter.Visible = false;
                    editableFilter.Visible = false;
                    filterLbl.Visible = false;
                    selectableOperator.Visible = false;
                    operatorLbl.Visible = false;
					clearButton.Click += new EventHandler(clearButton_Click);
					okbutton.Click += new EventHandler(acceptDate);
			}
			else{
				okbutton.Click += new EventHandler(accept);		
			}

            dialogFieldManager.Dock = DockStyle.Fill;
			dialogFieldManager.Controls.Add(question);
            dialogFieldManager.Controls.Add(separator);
            dialogFieldManager.Controls.Add(selectableFilter);
            dialogFieldManager.Controls.Add(editableFilter);
            dialogFieldManager.Controls.Add(filterLbl);
            dialogFieldManager.Controls.Add(selectableOperator);
            dialogFieldManager.Controls.Add(operatorLbl);
			dialogFieldManager.Controls.Add(okbutton);
			Controls.Add(dialogFieldManager);
		}

		/// <summary>
		/// Only acts for datetime columns. When the flag is true, it copies the source value into
		/// the partner picker and clears the flag. The partner's own ValueChanged then finds the
		/// flag false and only sets it back to true, which stops the copy from bouncing. The result
		/// is that each date/time pair holds one combined DateTime. It always returns false, so the
		/// callers' return branch is never taken.
		/// </summary>
		private bool swapValues(DateTimePicker pickerToTakeFrom, DateTimePicker pickerToGiveTo, ref bool shouldSwap) {
			if (type == Bravinix.ProjectObjectModel.mapFieldDefType.datetime) {
				if (shouldSwap) {
					shouldSwap = false;
					pickerToGiveTo.Value = pickerToTakeFrom.Value;
				}
				else {
					shouldSwap = true;
				}
			}

			return false;
		}

		void fromDate_ValueChanged(object sender, EventArgs e) {
			if (swapValues(fromDate, fromTime, ref fromDateTimeChange)) {
				return;
			}
		}

        void selectableFilter_SelectedIndexChanged(object sender, EventArgs e) {
            // Copies the chosen value into the text box and swaps the visibility back, so accept
            // reads the chosen value through the text box.
            editableFilter.Text = selectableFilter.SelectedItem.ToString();
            editableFilter.Visible = true;
            selectableFilter.Visible = false;
        }

        void selectableOperator_SelectedIndexChanged(object sender, EventArgs e) {
            // Turns the displayed operator into its token by position in operatorStrs.
            filterOperator = operatorStrs.GetValue(selectableOperator.SelectedIndex).ToString();
            selectableOperator.Visible = true;
        }


		void fromTime_ValueChanged(object sender, EventArgs e) {
			if (swapValues(fromTime, fromDate, ref fromDateTimeChange)) {
				return;
			}
		}

		void toTime_ValueChanged(object sender, EventArgs e) {
			if (swapValues(toTime, toDate, ref toDateTimeChange)) {
				return;
			}
		}

		void toDate_ValueChanged(object sender, EventArgs e) {
			if (swapValues(toDate, toTime, ref toDateTimeChange)) {
				return;
			}
		}

		/// <summary>
		/// Empties the text so that _response gives "%", clears the operator, and submits through
		/// the text path even on a date column.
		/// </summary>
		void clearButton_Click(object sender, EventArgs e) {
            editableFilter.Text = "";
            filterOperator = null;
            accept(null, null);
		}

		/// <summary>
		/// Reads only fromDate and toDate. For datetime columns, swapValues has already copied the
		/// chosen times into them. Each value's ticks are converted by
		/// Utils.DateTimeTicksTojavaTicks before the range goes to grid.setFilter.
		/// </summary>
		void acceptDate(object sender, EventArgs e) {
			long valueOfFromInJavaTicks;
			long valueOfToInJavaTicks;

			DateTime fromDateValue = fromDate.Value;
			valueOfFromInJavaTicks = Utils.DateTimeTicksTojavaTicks(fromDateValue.Ticks);

			DateTime toDateValue = toDate.Value;
			valueOfToInJavaTicks = Utils.DateTimeTicksTojavaTicks(toDateValue.Ticks);

			grid.setFilter(filterField, valueOfFromInJavaTicks, valueOfToInJavaTicks);
	        Close();
        }

        void accept(object sender, EventArgs e) {
            Logger.monitor("accept");
            // filterOperator is null if no operator was chosen or Clear Filtering was pressed.
            grid.setFilter(filterField, _response, filterOperator);
            Close();
        }

        /// <summary>
        /// Runs from the text box's context-menu popup. It hides the text box, shows the combo box
        /// in the same place, and opens its list.
        /// </summary>
        void LaunchComboBox() {
            editableFilter.Visible = false;
            selectableFilter.Visible = true;
            SendMessage(selectableFilter.Handle, CB_SHOWDROPDOWN, 1, 0); 
        }
        
		private void InitializeComponent() {
			SuspendLayout();
			AutoScaleMode = AutoScaleMode.Inherit;
			ClientSize = new Size(240, 294);
			MinimizeBox = false;
			Name = "FilterPopupScreen";
			Text = "Filter";
			TopMost = true;
			ResumeLayout(false);
		}
	}
}
