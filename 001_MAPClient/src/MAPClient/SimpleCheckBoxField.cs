/*
 * A checkbox that swaps its background between a focus colour and an unfocused colour as focus
 * comes and goes. The colour setters keep both colours up to date.
 */
using System;
using System.Drawing;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
	public class SimpleCheckBoxField : System.Windows.Forms.CheckBox
	{
		public bool isChecked;

		private Color focusColor;
		private Color unFocusColor;

		public SimpleCheckBoxField(Bravinix.ProjectObjectModel.mapField mapField, bool ischecked) 
        {
			TabStop = true;
            this.Font = FontUtilities.setupFont(mapField);
			isChecked = ischecked;
		}

		public SimpleCheckBoxField()
		{
			focusColor  = BackColor;
			unFocusColor = BackColor;
		}

        /// <summary>
        /// The unfocused colour is taken from the new background so that losing focus restores it.
        /// </summary>
        public void setColors(Bravinix.ProjectObjectModel.mapColorsCType fieldcolors)
        {
            BackColor = mapColorConvert.mapColorToColor(fieldcolors.BackColor);
            ForeColor = mapColorConvert.mapColorToColor(fieldcolors.ForeColor);

            focusColor = mapColorConvert.mapColorToColor(fieldcolors.FocusColor);
            unFocusColor = this.BackColor;

        }

		public void setForeColor(Bravinix.ProjectObjectModel.mapColors color)
		{
			this.ForeColor = mapColorConvert.mapColorToColor(color);
			this.Invalidate();
		}

		/// <summary>
		/// Both the current background and the colour restored on focus loss change.
		/// </summary>
		public void setBackColor(Bravinix.ProjectObjectModel.mapColors color)
		{
		    unFocusColor = mapColorConvert.mapColorToColor(color);
			this.BackColor = unFocusColor;
			this.Invalidate();
		}

		public void setFocusColor(Bravinix.ProjectObjectModel.mapColors color)
		{
		    focusColor = mapColorConvert.mapColorToColor(color);
			this.Invalidate();
		}

		/// <summary>
		/// Gaining focus shows the focus colour, and OnLostFocus puts back the unfocused one.
		/// </summary>
		protected override void OnGotFocus(EventArgs e) 
		{
			base.OnGotFocus (e);
			BackColor =  focusColor;
		}

		protected override void OnLostFocus(EventArgs e) 
		{
			base.OnLostFocus (e);
			BackColor = unFocusColor;
		}
	}
}
