// Stand-in for Infragistics.Win.UltraWinEditors.UltraTextEditor, on the plain WinForms TextBox.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// A WinForms text box: Value is the text and a null Value empties it, ValueChanged follows
    /// every text change, and the appearance holder is made on first use.
    /// </summary>
    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        private AppearanceHolder appearance;
        private bool cancelledEdit;

        public event EventHandler ValueChanged;

        /// <summary>
        /// Raised when the editor gets the focus; a cancelled edit leaves the text read-only until it loses it.
        /// </summary>
        public event CancelEventHandler BeforeEnterEditMode;

        public Appearance Appearance { get { return holder().get(); } set { holder().set(value); } }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public Color ImageTransparentColor { get; set; }
        public object Value { get { return Text; } set { Text = value == null ? "" : value.ToString(); } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (BeforeEnterEditMode == null || ReadOnly)
                return;
            CancelEventArgs args = new CancelEventArgs();
            BeforeEnterEditMode(this, args);
            if (args.Cancel)
            {
                cancelledEdit = true;
                ReadOnly = true;
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            if (cancelledEdit)
            {
                cancelledEdit = false;
                ReadOnly = false;
            }
            base.OnLeave(e);
        }

        private AppearanceHolder holder()
        {
            return appearance ?? (appearance = new AppearanceHolder(this));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
