/*
 * A multiline text box that accepts Enter, sizes its own height from its font, and switches its
 * background between two stored colours as it gains and loses focus. setColors, setFocusColor and
 * setUnfocusColor fill those colours, so one of them should run before focus first changes. The
 * BorderStyle property also moves the box down whenever a border other than FixedSingle is chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
	// TextBox control
	internal class BravinixTextBox : TextBox {
		private Color focusColor;
		private Color unFocusColor;

		public BravinixTextBox(Font font) : base() {
			// A throwaway TextBox with the same font, used only to read the height the platform
			// gives that font.
			TextBox testText = new System.Windows.Forms.TextBox();
			testText.Font = font;
			this.AcceptsReturn = true;
			this.Font = font;
			this.Multiline = true;
			// The height is the larger of the platform height plus 2 and a scaled height plus
			// padding on both sides; e.g. a 9.5 pt font rounds to 10, so the scaled size is asked
			// for 11.
			this.Height = Math.Max(testText.Height + 2,FontUtilities.resizeHeight_X((int)Math.Round(font.Size)+1) + 2 * MapGlobal.textPadding);

		}
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus (e);
			this.BackColor = this.focusColor;
			return;
		}

		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus (e);
			this.BackColor = this.unFocusColor;
			
		}

		public void setColors(mapColorsCType colors) {
			this.unFocusColor = mapColorConvert.mapColorToColor(colors.BackColor);
			this.focusColor = mapColorConvert.mapColorToColor(colors.FocusColor);
			
		}

		public void setForeColor(mapColors color) {
			this.ForeColor = mapColorConvert.mapColorToColor(color);
		}

		public void setFocusColor(mapColors color) {
			this.focusColor = mapColorConvert.mapColorToColor(color);
		}

		public void setUnfocusColor(mapColors color) {
			this.unFocusColor = mapColorConvert.mapColorToColor(color);
		}

		/// <summary>
		/// This hides rather than overrides the base property, so setting BorderStyle through a
		/// TextBox reference skips the Top adjustment.
		/// </summary>
		public new BorderStyle BorderStyle{
			get { return base.BorderStyle; }
			set {
				base.BorderStyle = value;
				if (value != BorderStyle.FixedSingle)
					this.Top = FontUtilities.resizeHeight_X(3);
			}
		}

	}
}
