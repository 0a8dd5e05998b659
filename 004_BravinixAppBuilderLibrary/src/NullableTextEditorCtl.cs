/*
 * A small editor control that lets a text value be set to null. It holds a multi-line text box, an
 * "Empty" checkbox and an Ok button. Ticking Empty hides the text box and makes Value return null.
 * Pressing Ok raises the control's own TextChanged event so a host can read Value back.
 */
namespace Bravinix.AppBuilder.Library
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class NullableTextEditorCtl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.CheckBox chkEmpty;
        private System.Windows.Forms.Button btnOk;

        /// <summary>
        /// The new modifier hides Control.TextChanged with a different delegate. Code that
        /// subscribes through a Control reference attaches to the base event, which this button
        /// never raises.
        /// </summary>
        public new event TextChangedEventHandler TextChanged;

        public NullableTextEditorCtl()
        {
            InitializeComponent();
        }

        public string Value
        {
            get
            {
                // While Empty is ticked, the text is hidden but kept, so unticking brings it back.
                return (chkEmpty.Checked ? null : textBox1.Text);
            }
            set
            {
                // null only ticks Empty and leaves the old text in place. A non-null value sets
                // the text and unticks Empty.
                if (value == null)
                {
                    chkEmpty.Checked = true;
                    return;
                }
                textBox1.Text = value;
                chkEmpty.Checked = false;
            }
        }

        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            // The text box is shown only while Empty is unticked.
            textBox1.Visible = !chkEmpty.Checked;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // The event is raised only when a handler is attached. The string argument is null,
            // so handlers should read Value.
            TextChangedEventHandler handler = TextChanged;
            if (handler != null)
                handler(this, null);
        }

        /// <summary>
        /// The string argument exists in the signature, but this control always passes null.
        /// </summary>
        public delegate void TextChangedEventHandler(object sender, string e);

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.chkEmpty = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(3, 26);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(266, 31);
            this.textBox1.TabIndex = 0;
            // 
            // chkEmpty
            // 
            this.chkEmpty.AutoSize = true;
            this.chkEmpty.Location = new System.Drawing.Point(3, 3);
            this.chkEmpty.Name = "checkBox1";
            this.chkEmpty.Size = new System.Drawing.Size(140, 17);
            this.chkEmpty.TabIndex = 1;
            this.chkEmpty.Text = "Empty (do not set value)";
            this.chkEmpty.UseVisualStyleBackColor = true;
            this.chkEmpty.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(211, 63);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(57, 30);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // NullableTextEditorCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkEmpty);
            this.Controls.Add(this.textBox1);
            this.Name = "NullableTextEditorCtl";
            this.Size = new System.Drawing.Size(272, 94);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
