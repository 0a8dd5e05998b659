namespace Bravinix.AppBuilder.Library
{
    partial class MapTablePanel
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

        private void InitializeComponent()
        {
            this.editDbFieldsControl1 = new EditDbFieldsControl();
            this.SuspendLayout();
            // 
            // editDbFieldsControl1
            // 
            this.editDbFieldsControl1.BackColor = System.Drawing.Color.White;
            this.editDbFieldsControl1.Changed = false;
            this.editDbFieldsControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editDbFieldsControl1.Location = new System.Drawing.Point(0, 0);
            this.editDbFieldsControl1.Name = "editDbFieldsControl1";
            this.editDbFieldsControl1.showingSql = true;
            this.editDbFieldsControl1.Size = new System.Drawing.Size(820, 534);
            this.editDbFieldsControl1.TabIndex = 0;
            // 
            // MapTablePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editDbFieldsControl1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "MapTablePanel";
            this.Size = new System.Drawing.Size(820, 534);
            this.ResumeLayout(false);

        }

        #endregion

        private EditDbFieldsControl editDbFieldsControl1;
    }
}
