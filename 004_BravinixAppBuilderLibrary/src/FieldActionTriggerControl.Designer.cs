namespace Bravinix.AppBuilder.Library
{
    partial class FieldActionTriggerControl
    {
        private System.ComponentModel.IContainer components = null;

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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.txtConditionValue = new ResourceEditControl();
            this.cmbOperators = new System.Windows.Forms.ComboBox();
            this.pnlNewCondition = new System.Windows.Forms.Panel();
            this.btnNewCondition = new Infragistics.Win.Misc.UltraButton();
            this.lblOr = new System.Windows.Forms.Label();
            this.pnlConditions = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.rdoAlways = new System.Windows.Forms.RadioButton();
            this.rdoFieldSelect = new System.Windows.Forms.RadioButton();
            this.cmbGridFields = new System.Windows.Forms.ComboBox();
            this.lblElse = new System.Windows.Forms.Label();
            this.pnlElseCondition = new System.Windows.Forms.Panel();
            this.pnlElseNewCondition = new System.Windows.Forms.Panel();
            this.btnNewElseCondition = new Infragistics.Win.Misc.UltraButton();
            this.label3 = new System.Windows.Forms.Label();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.pnlNewCondition.SuspendLayout();
            this.pnlConditions.SuspendLayout();
            this.pnlElseCondition.SuspendLayout();
            this.pnlElseNewCondition.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.LightGray;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnDelete.Appearance = appearance1;
            this.btnDelete.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnDelete.Location = new System.Drawing.Point(512, 1);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(88, 23);
            this.btnDelete.TabIndex = 93;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // txtConditionValue
            // 
            this.txtConditionValue.Location = new System.Drawing.Point(450, 31);
            this.txtConditionValue.Multiline = true;
            this.txtConditionValue.Name = "txtConditionValue";
            this.txtConditionValue.Size = new System.Drawing.Size(138, 21);
            this.txtConditionValue.TabIndex = 90;
            this.txtConditionValue.TextChanged += new System.EventHandler(this.txtConditionValue_TextChanged);
            // 
            // cmbOperators
            // 
            this.cmbOperators.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOperators.FormattingEnabled = true;
            this.cmbOperators.Location = new System.Drawing.Point(375, 31);
            this.cmbOperators.Name = "cmbOperators";
            this.cmbOperators.Size = new System.Drawing.Size(77, 21);
            this.cmbOperators.TabIndex = 89;
            this.cmbOperators.SelectedIndexChanged += new System.EventHandler(this.cmbOperators_SelectedIndexChanged);
            // 
            // pnlNewCondition
            // 
            this.pnlNewCondition.Controls.Add(this.btnNewCondition);
            this.pnlNewCondition.Controls.Add(this.lblOr);
            this.pnlNewCondition.Location = new System.Drawing.Point(3, 3);
            this.pnlNewCondition.Name = "pnlNewCondition";
            this.pnlNewCondition.Size = new System.Drawing.Size(531, 30);
            this.pnlNewCondition.TabIndex = 85;
            // 
            // btnNewCondition
            // 
            appearance2.BackColor = System.Drawing.Color.LightGray;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnNewCondition.Appearance = appearance2;
            this.btnNewCondition.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnNewCondition.Location = new System.Drawing.Point(121, 3);
            this.btnNewCondition.Name = "btnNewCondition";
            this.btnNewCondition.Size = new System.Drawing.Size(107, 23);
            this.btnNewCondition.TabIndex = 81;
            this.btnNewCondition.Text = "Add Action";
            this.btnNewCondition.Click += new System.EventHandler(this.btnNewCondition_Click);
            // 
            // lblOr
            // 
            this.lblOr.Location = new System.Drawing.Point(9, 8);
            this.lblOr.Name = "lblOr";
            this.lblOr.Size = new System.Drawing.Size(95, 15);
            this.lblOr.TabIndex = 76;
            this.lblOr.Text = "Or ...";
            // 
            // pnlConditions
            // 
            this.pnlConditions.Controls.Add(this.pnlNewCondition);
            this.pnlConditions.Location = new System.Drawing.Point(63, 57);
            this.pnlConditions.Name = "pnlConditions";
            this.pnlConditions.Size = new System.Drawing.Size(537, 38);
            this.pnlConditions.TabIndex = 94;
            this.pnlConditions.Resize += new System.EventHandler(this.pnlConditions_Resize);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 96;
            this.label1.Text = "Trigger";
            // 
            // rdoAlways
            // 
            this.rdoAlways.AutoSize = true;
            this.rdoAlways.Location = new System.Drawing.Point(63, 9);
            this.rdoAlways.Name = "rdoAlways";
            this.rdoAlways.Size = new System.Drawing.Size(96, 17);
            this.rdoAlways.TabIndex = 97;
            this.rdoAlways.TabStop = true;
            this.rdoAlways.Text = "on any change";
            this.rdoAlways.UseVisualStyleBackColor = true;
            this.rdoAlways.CheckedChanged += new System.EventHandler(this.rdoAlways_CheckedChanged);
            // 
            // rdoFieldSelect
            // 
            this.rdoFieldSelect.AutoSize = true;
            this.rdoFieldSelect.Location = new System.Drawing.Point(63, 32);
            this.rdoFieldSelect.Name = "rdoFieldSelect";
            this.rdoFieldSelect.Size = new System.Drawing.Size(132, 17);
            this.rdoFieldSelect.TabIndex = 98;
            this.rdoFieldSelect.TabStop = true;
            this.rdoFieldSelect.Text = "if the value in this field:";
            this.rdoFieldSelect.UseVisualStyleBackColor = true;
            this.rdoFieldSelect.CheckedChanged += new System.EventHandler(this.rdoAlways_CheckedChanged);
            // 
            // cmbGridFields
            // 
            this.cmbGridFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGridFields.FormattingEnabled = true;
            this.cmbGridFields.Location = new System.Drawing.Point(201, 31);
            this.cmbGridFields.Name = "cmbGridFields";
            this.cmbGridFields.Size = new System.Drawing.Size(168, 21);
            this.cmbGridFields.TabIndex = 99;
            this.cmbGridFields.SelectedIndexChanged += new System.EventHandler(this.cmbGridFields_SelectedIndexChanged);
            // 
            // lblElse
            // 
            this.lblElse.AutoSize = true;
            this.lblElse.Location = new System.Drawing.Point(63, 108);
            this.lblElse.Name = "lblElse";
            this.lblElse.Size = new System.Drawing.Size(42, 13);
            this.lblElse.TabIndex = 100;
            this.lblElse.Text = "Else ... ";
            // 
            // pnlElseCondition
            // 
            this.pnlElseCondition.Controls.Add(this.pnlElseNewCondition);
            this.pnlElseCondition.Location = new System.Drawing.Point(63, 135);
            this.pnlElseCondition.Name = "pnlElseCondition";
            this.pnlElseCondition.Size = new System.Drawing.Size(537, 38);
            this.pnlElseCondition.TabIndex = 101;
            // 
            // pnlElseNewCondition
            // 
            this.pnlElseNewCondition.Controls.Add(this.btnNewElseCondition);
            this.pnlElseNewCondition.Controls.Add(this.label3);
            this.pnlElseNewCondition.Location = new System.Drawing.Point(3, 3);
            this.pnlElseNewCondition.Name = "pnlElseNewCondition";
            this.pnlElseNewCondition.Size = new System.Drawing.Size(531, 30);
            this.pnlElseNewCondition.TabIndex = 85;
            // 
            // btnNewElseCondition
            // 
            appearance3.BackColor = System.Drawing.Color.LightGray;
            appearance3.BorderColor = System.Drawing.Color.DarkGray;
            appearance3.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnNewElseCondition.Appearance = appearance3;
            this.btnNewElseCondition.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnNewElseCondition.Location = new System.Drawing.Point(121, 3);
            this.btnNewElseCondition.Name = "btnNewElseCondition";
            this.btnNewElseCondition.Size = new System.Drawing.Size(107, 23);
            this.btnNewElseCondition.TabIndex = 81;
            this.btnNewElseCondition.Text = "Add Else Action";
            this.btnNewElseCondition.Click += new System.EventHandler(this.btnNewElseCondition_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(9, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 15);
            this.label3.TabIndex = 76;
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(401, -1);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(29, 23);
            this.btnUp.TabIndex = 102;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(436, -1);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(51, 23);
            this.btnDown.TabIndex = 103;
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // FieldActionTriggerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.pnlElseCondition);
            this.Controls.Add(this.lblElse);
            this.Controls.Add(this.cmbGridFields);
            this.Controls.Add(this.rdoFieldSelect);
            this.Controls.Add(this.rdoAlways);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pnlConditions);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.txtConditionValue);
            this.Controls.Add(this.cmbOperators);
            this.Name = "FieldActionTriggerControl";
            this.Size = new System.Drawing.Size(603, 370);
            this.Click += new System.EventHandler(this.FieldActionTriggerControl_Click);
            this.Resize += new System.EventHandler(this.FieldActionTriggerControl_Resize);
            this.pnlNewCondition.ResumeLayout(false);
            this.pnlConditions.ResumeLayout(false);
            this.pnlElseCondition.ResumeLayout(false);
            this.pnlElseNewCondition.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraButton btnDelete;
        private ResourceEditControl txtConditionValue;
        private System.Windows.Forms.ComboBox cmbOperators;
        private System.Windows.Forms.Panel pnlNewCondition;
        private Infragistics.Win.Misc.UltraButton btnNewCondition;
        private System.Windows.Forms.Label lblOr;
        private System.Windows.Forms.Panel pnlConditions;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rdoAlways;
        private System.Windows.Forms.RadioButton rdoFieldSelect;
        private System.Windows.Forms.ComboBox cmbGridFields;
        private System.Windows.Forms.Label lblElse;
        private System.Windows.Forms.Panel pnlElseCondition;
        private System.Windows.Forms.Panel pnlElseNewCondition;
        private Infragistics.Win.Misc.UltraButton btnNewElseCondition;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
    }
}
