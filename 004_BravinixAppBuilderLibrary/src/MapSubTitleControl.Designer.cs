using Infragistics.Win;
using Infragistics.Win.Misc;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapSubTitleControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            this.mapSubTitleLabel = new Infragistics.Win.Misc.UltraLabel();
            this.MapField_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DeleteField = new System.Windows.Forms.ToolStripMenuItem();
            this.MapField_ContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mapSubTitleLabel
            // 
            appearance100.BackColor = System.Drawing.Color.Transparent;
            appearance100.BorderColor = System.Drawing.Color.Black;
            appearance100.FontData.BoldAsString = "True";
            appearance100.FontData.ItalicAsString = "True";
            appearance100.FontData.SizeInPoints = 8.5F;
            appearance100.ForeColor = System.Drawing.Color.Black;
            appearance100.TextHAlignAsString = "Center";
            appearance100.TextVAlignAsString = "Middle";
            this.mapSubTitleLabel.Appearance = appearance100;
            this.mapSubTitleLabel.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
            this.mapSubTitleLabel.Location = new System.Drawing.Point(5, 0);
            this.mapSubTitleLabel.Name = "mapSubTitleLabel";
            this.mapSubTitleLabel.Size = new System.Drawing.Size(303, 16);
            this.mapSubTitleLabel.TabIndex = 1;
            this.mapSubTitleLabel.Text = "SubTitle";
            this.mapSubTitleLabel.MouseLeave += new System.EventHandler(this.MapSubTitleControl_MouseLeave);
            this.mapSubTitleLabel.Click += new System.EventHandler(this.PassThrough_Click);
            this.mapSubTitleLabel.MouseEnter += new System.EventHandler(this.MapSubTitleControl_MouseEnter);
            this.mapSubTitleLabel.Enabled = false;
            // 
            // MapField_ContextMenu
            // 
            this.MapField_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeleteField});
            this.MapField_ContextMenu.Name = "MapFieldTextBoxControl_ContextMenu";
            this.MapField_ContextMenu.Size = new System.Drawing.Size(165, 48);
            // 
            // DeleteField
            // 
            this.DeleteField.Image = ((System.Drawing.Image)(Bravinix.AppBuilder.Library.Pictures.remove));
            this.DeleteField.Name = "DeleteField";
            this.DeleteField.Size = new System.Drawing.Size(164, 22);
            this.DeleteField.Text = "Delete Field";
            this.DeleteField.Click += new System.EventHandler(this.DeleteField_Click);
            // 
            // MapSubTitleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ContextMenuStrip = this.MapField_ContextMenu;
            this.Controls.Add(this.mapSubTitleLabel);
            this.Name = "MapSubTitleControl";
            this.Size = new System.Drawing.Size(303, 20);
            this.MouseLeave += new System.EventHandler(this.MapSubTitleControl_MouseLeave);
            this.MouseEnter += new System.EventHandler(this.MapSubTitleControl_MouseEnter);
            this.MapField_ContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private Infragistics.Win.Misc.UltraLabel mapSubTitleLabel;
        private System.Windows.Forms.ContextMenuStrip MapField_ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem DeleteField;
    }
}
