/*
 * Base for fields that lay out a label beside an edit control, with a hidden validation icon added
 * as a child. Subclasses build the label with setLabel and size the label and editor together with
 * calculateHeight. setValidationString stores the message in the base class, places the icon at
 * the right edge of the border if there is one, and shows the icon only for a non-empty message.
 */
using System;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
	public abstract class HorizontalBorderLayoutManager : ControlContainer
	{
		private class ValidationIconControl : System.Windows.Forms.Control
		{			
			public ValidationIconControl()
			{
				this.Size  = new System.Drawing.Size((int)(10), (int)(10));
			}

			/// <summary>
			/// One pen is shared by every icon for the white cross; the background brush is created
			/// and disposed on each paint.
			/// </summary>
			private static System.Drawing.Pen errorPen = new System.Drawing.Pen(System.Drawing.Color.White);
			
			protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
			{
				base.OnPaint(e);
				System.Drawing.Graphics g = e.Graphics;
				
				// Fills a circle in the project's error colour, then draws both diagonals to form
				// a cross.
				System.Drawing.Brush b = new System.Drawing.SolidBrush(MapApp.project.getErrorIconBGColor());
				g.FillEllipse(b, 0, 0, Width - 1, Height - 1);
				b.Dispose();
				b = null;

				g.DrawLine(errorPen, 0, 0, Width - 1, Height - 1);
				g.DrawLine(errorPen, 0, Height - 1, Width - 1, 0);
			}
		}

		protected string DefaultValue;
		protected BorderField border;
		private ValidationIconControl validationIcon;

		public abstract override void RowFieldChanging(BravinixDataRow row, String fieldChanged, RowChangeListeners.ListenTypes _type);
		public abstract override void RowFieldsChangesComplete(BravinixDataRow row);

		protected HorizontalBorderLayoutManager(mapField mapfield, ScreenInterface bravinixScreen, int containerwidth): base(bravinixScreen, containerwidth, mapfield)
		{
			this.mapfield = mapfield;
			visible = mapfield.visible;
			this.TabStop = false;
			this.Font = FontUtilities.setupFont(mapfield);
			// This is only a starting width; subclasses such as the check box field set their own
			// width afterwards.
			this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - 20;
			this.containerWidth = containerwidth;
			validationIcon = new ValidationIconControl();
			validationIcon.Visible = false;
			Controls.Add(validationIcon);
		}

		protected void setLabel(string label, bool visible, int labelWidth, System.Drawing.Font font)
		{
			labelField = new FixedWidthLabelField(label, visible, labelWidth, font);
			Controls.Add(labelField.Control);
		}
		
		public override void setColors(mapColorsCType color)
		{
			colors = color;
			if ( labelField != null)
			{
				labelField.setColors(color);
			}
			this.BackColor = mapColorConvert.mapColorToColor(colors.backcolor);
		}
		
		public int calculateHeight(System.Windows.Forms.Control editField, int value)
		{
			// Note fields put the label above the editor, so their height is the editor's bottom
			// edge and nothing is resized.
			if (mapfield.type == mapFieldType.notefield)
			{
				return editField.Bottom;
			}
			// E.g. label 14, editor 21 and requested 18 give 21, and both controls are set to that
			// height.
			int height = System.Math.Max(labelField.Height, editField.Height);
			height = System.Math.Max(height, value);
			labelField.Height = height;
			editField.Height = height;

			return height;
		}
		
		public bool isLabelAbove()
		{
			if (mapfield.type == mapFieldType.notefield)
			{
				return true;
			}
			return false;
		}

		public void setValidationString(string value)
		{
			base.setValidationString(value);
	
			if (border != null)
			{
				validationIcon.Left = border.Right - validationIcon.Width;
				validationIcon.Top = (border.Height - validationIcon.Height) / 2;
			}
			else
			{
				validationIcon.Left = Right - validationIcon.Width;
				validationIcon.Top = (Height - validationIcon.Height) / 2;
			}

			if (!string.IsNullOrEmpty(value))
			{
				validationIcon.Visible = true;
				validationIcon.BringToFront();
			}
			else
			{
				validationIcon.Visible = false;
				validationIcon.SendToBack();
			}
		}
	}
}
