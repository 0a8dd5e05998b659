/*
 * A user control that hosts a database-field editor for one table. SetSelectedTable shows the
 * editor and loads it from the table's application metadata, or hides it when no table is given.
 */
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapTablePanel : UserControl
    {
        /// <summary>
        /// This is set by the constructor but overwritten by each non-null SetSelectedTable call.
        /// </summary>
        public mapApplication app;

        public MapTablePanel()
        {
            InitializeComponent();
            BackColor = SystemColors.Window;
            Dock = DockStyle.Fill;
            Name = "mapTablePanel";
        }

        public MapTablePanel(mapApplication app)
            : this()
        {
            this.app = app;
        }

   
        /// <summary>
        /// For a null table, the editor is only hidden, and app and the editor's previous contents
        /// stay as they were.
        /// </summary>
        public void SetSelectedTable(mapTable tbl, tableTypes type)
        {
            if (tbl == null)
            {
                editDbFieldsControl1.Visible = false;
                return;
            }
           
            // The application comes from the table itself, so the editor always gets that table's
            // metadata, even if the panel was built with another application.
            app = tbl.getApplication();
            editDbFieldsControl1.Visible = true;


            editDbFieldsControl1.init(app.metadata, tbl, type,false);



        }
    }
}
