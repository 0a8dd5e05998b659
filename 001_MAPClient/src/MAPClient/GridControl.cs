using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MAPClient
{
    /// <summary>
    /// Base control holding focus, unfocus and border colours and the border flags. Only
    /// ClientFocused triggers a repaint.
    /// </summary>
    public class GridControl : UserControl
    {
        private Color focusColor;

        private Color unfocusColor;

        protected Color borderColor;

        private bool showVerticalBorder;

        private bool showHorizonBorder;

        public Control ParentControl;

        private bool clientFocused;

        public Color FocusColor
        {
            // Setting a colour does not repaint; the new value shows at the next paint.
            set { focusColor = value; }

            get { return focusColor; }
        }

        public Color UnFocusColor
        {
            set { unfocusColor = value; }

            get { return unfocusColor; }
        }

        public Color BorderColor
        {
            set { borderColor = value; }

            get { return borderColor; }
        }

        public bool VerticalBorder
        {
            set { showVerticalBorder = value; }

            get { return showVerticalBorder; }
        }

        public bool HorizonBorder
        {
            set { showHorizonBorder = value; }

            get { return showHorizonBorder; }
        }

        public virtual bool ClientFocused {
            get {
                return this.clientFocused;
            }
            set {
                this.clientFocused = value;
                // Invalidate makes the focus state show at once.
                this.Invalidate();
            }
        }

        #region Windows Form Designer Support Methods for Class

        private System.ComponentModel.IContainer components;

        /// <summary>
        ///  This function contains the default constructor to build the
        ///  control and set the property values.
        /// </summary>
        public GridControl()
            : base()
        {
            // Runs first so the colour defaults below pick up the Window back colour set there;
            // unfocusColor is left as Color.Empty.
            InitializeComponent();

            // control's focus color defaults to the back color.
            this.focusColor = this.BackColor;

            // control's border color defaults to the fore color.
            this.borderColor = this.ForeColor;
        }
        /// <summary>
        /// This function disposes of the parent control object and frees system
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on the managed path; the base is always disposed.
            if (disposing == true)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents
        ///  of this method with a code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Name = "GridControl";
            this.Size = new System.Drawing.Size(100, 20);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
