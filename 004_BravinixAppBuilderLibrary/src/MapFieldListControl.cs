/*
 * Field control whose data part is a read-only UltraCombo drop-down, placed to the right of the
 * base field label. The parameterless constructor passes the combo and its appearance to the base
 * after the designer code has created them. The field-taking constructor then applies the field
 * through setup. A Delete key previewed from a child control removes the field.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
	/// <summary>
	/// Field control showing a read-only drop-down list.
	/// </summary>
	public class MapFieldListControl : FieldControl
	{

        #region windows generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
      this.mapFieldComboBox = new Infragistics.Win.UltraWinGrid.UltraCombo();
      ((System.ComponentModel.ISupportInitialize)(this.mapFieldComboBox)).BeginInit();
      this.SuspendLayout();
      // 
      // mapLabel
      // 
      this.mapLabel.Location = new System.Drawing.Point(1, 0);
      this.mapLabel.Margin = new System.Windows.Forms.Padding(2);
      this.mapLabel.Size = new System.Drawing.Size(314, 19);
      // 
      // mapFieldComboBox
      // 
      this.mapFieldComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      appearance1.BackColor = System.Drawing.Color.White;
      appearance1.BorderColor = System.Drawing.Color.Black;
      this.mapFieldComboBox.Appearance = appearance1;
      this.mapFieldComboBox.AutoSize = false;
      this.mapFieldComboBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.mapFieldComboBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      appearance3.BackColor = System.Drawing.SystemColors.Window;
      appearance3.BorderColor = System.Drawing.SystemColors.InactiveCaption;
      this.mapFieldComboBox.DisplayLayout.Appearance = appearance3;
      this.mapFieldComboBox.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.mapFieldComboBox.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
      appearance37.BackColor = System.Drawing.SystemColors.ActiveBorder;
      appearance37.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance37.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance37.BorderColor = System.Drawing.SystemColors.Window;
      this.mapFieldComboBox.DisplayLayout.GroupByBox.Appearance = appearance37;
      appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
      this.mapFieldComboBox.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
      this.mapFieldComboBox.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
      appearance5.BackColor2 = System.Drawing.SystemColors.Control;
      appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
      this.mapFieldComboBox.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
      this.mapFieldComboBox.DisplayLayout.MaxColScrollRegions = 1;
      this.mapFieldComboBox.DisplayLayout.MaxRowScrollRegions = 1;
      appearance6.BackColor = System.Drawing.SystemColors.Window;
      appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
      this.mapFieldComboBox.DisplayLayout.Override.ActiveCellAppearance = appearance6;
      appearance10.BackColor = System.Drawing.SystemColors.Highlight;
      appearance10.ForeColor = System.Drawing.SystemColors.HighlightText;
      this.mapFieldComboBox.DisplayLayout.Override.ActiveRowAppearance = appearance10;
      this.mapFieldComboBox.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
      this.mapFieldComboBox.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
      appearance8.BackColor = System.Drawing.SystemColors.Window;
      this.mapFieldComboBox.DisplayLayout.Override.CardAreaAppearance = appearance8;
      appearance14.BorderColor = System.Drawing.Color.Silver;
      appearance14.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      this.mapFieldComboBox.DisplayLayout.Override.CellAppearance = appearance14;
      this.mapFieldComboBox.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
      this.mapFieldComboBox.DisplayLayout.Override.CellPadding = 0;
      appearance16.BackColor = System.Drawing.SystemColors.Control;
      appearance16.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance16.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
      appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance16.BorderColor = System.Drawing.SystemColors.Window;
      this.mapFieldComboBox.DisplayLayout.Override.GroupByRowAppearance = appearance16;
      appearance19.TextHAlignAsString = "Left";
      this.mapFieldComboBox.DisplayLayout.Override.HeaderAppearance = appearance19;
      this.mapFieldComboBox.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
      this.mapFieldComboBox.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
      appearance24.BackColor = System.Drawing.SystemColors.Window;
      appearance24.BorderColor = System.Drawing.Color.Silver;
      this.mapFieldComboBox.DisplayLayout.Override.RowAppearance = appearance24;
      this.mapFieldComboBox.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      appearance21.BackColor = System.Drawing.SystemColors.ControlLight;
      this.mapFieldComboBox.DisplayLayout.Override.TemplateAddRowAppearance = appearance21;
      this.mapFieldComboBox.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
      this.mapFieldComboBox.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
      this.mapFieldComboBox.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
      this.mapFieldComboBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
      this.mapFieldComboBox.Location = new System.Drawing.Point(205, 0);
      this.mapFieldComboBox.Margin = new System.Windows.Forms.Padding(4);
      this.mapFieldComboBox.Name = "mapFieldComboBox";
      this.mapFieldComboBox.ReadOnly = true;
      this.mapFieldComboBox.Size = new System.Drawing.Size(179, 23);
      this.mapFieldComboBox.TabIndex = 4;
      this.mapFieldComboBox.Text = "<sample text>";
      // 
      // MapFieldListControl
      // 
      this.AllowDrop = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.mapFieldComboBox);
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "MapFieldListControl";
      this.Padding = new System.Windows.Forms.Padding(4);
      this.Size = new System.Drawing.Size(384, 26);
      this.Controls.SetChildIndex(this.mapLabel, 0);
      this.Controls.SetChildIndex(this.mapFieldComboBox, 0);
      ((System.ComponentModel.ISupportInitialize)(this.mapFieldComboBox)).EndInit();
      this.ResumeLayout(false);

		}
		IContainer components;
        private UltraCombo mapFieldComboBox;

		#endregion   
		public MapFieldListControl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

            // This must follow InitializeComponent, which creates mapFieldComboBox; before that
            // call the field is still null.
            MapDataControl = mapFieldComboBox;
            MapDataControlAppearance = mapFieldComboBox.Appearance;
		}

        public MapFieldListControl(mapField mapFieldPar)
            : this()
        {
            
            // With a null field, the designer defaults stay in place and setup is not called.
            if (mapFieldPar != null)
            {
                setup(mapFieldPar);
            }
        }


		public override void layout(int width,int height)
		{
      base.layout(width,height);
		}
        protected override Boolean ProcessKeyPreview(ref Message m)
        {

            // Modifier bits are OR-ed in, but KeyCode drops them, so Delete with Shift or Ctrl
            // also matches.
            KeyEventArgs ke = new KeyEventArgs((Keys)((int)m.WParam | (int)ModifierKeys));

            if (m.Msg == 0x0100 && ke.KeyCode == Keys.Delete)
            {
                DeleteField_Click(this, null);

            }
            // The message is still passed to the base after a delete.
            return base.ProcessKeyPreview(ref m);
        }
	}
}
