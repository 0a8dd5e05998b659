using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MAPClient
{
    /// <summary>
    /// A 3 px blue bar that focus tabbing skips.
    /// </summary>
    public class SeparatorField : UserControl
    {
        #region Windows Form Designer Support Methods for Class

        private System.ComponentModel.IContainer components;

        /// <summary>
        ///  This function contains the default constructor to build the
        ///  control and set the property values.
        /// </summary>
        public SeparatorField()
            : base()
        {
            InitializeComponent();

            this.BackColor = Color.Blue;
            this.ForeColor = Color.Blue;
            this.Height = 3;
            this.TabStop = false;
            // literally, this is a separator. Shouldn't need any more private code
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
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
