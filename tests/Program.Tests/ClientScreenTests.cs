/*
 * Builds a small client application in memory and checks its screens through xUnit. The
 * constructor, which xUnit runs afresh for each test, defines two tables and a form, fills the
 * tables, creates a new app instance and binds form Main to the data. Each test then works on that
 * screen and its grid G1 through field, grid and trigger calls, or builds a standalone widget
 * against it. The helper shown walks the grid from its first row to its last, and most grid tests
 * read the displayed order through it. Being in the Client collection keeps these tests from
 * running in parallel with each other.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using MAPClient;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The client's screens: an application's form (a mapOption) is built into a BravinixPanelScreen
    /// by RealAppInstance, with a text field and a note bound to a row object (Settings) and a grid
    /// of a table (Items). The main form has no window here, so the screen's work runs in place.
    /// </summary>
    [Collection("Client")]
    public class ClientScreenTests
    {
        /// <summary>
        /// The Main screen of the instance made for this test, so each test gets its own.
        /// </summary>
        private BravinixPanelScreen screen;
        /// <summary>
        /// The Settings row the screen is bound to; the save tests read it directly to check what
        /// saveRecord wrote.
        /// </summary>
        private BravinixDataRow settings;

        public ClientScreenTests()
        {
            // The app object is process-wide, so only the first constructor to run creates it and
            // later ones reuse it.
            if (MapApp.getApp() == null)
                new MapApp(null, null, new string[0]);
            mapApplication application = new mapApplication();
            application.name = "Screens";
            application.metadata = new mapMetaData();
            // Items is a secondary table shown in the grid; Settings is a row object whose single
            // row feeds the text fields.
            application.metadata.secondarytables = new mapTable[] { table("Items", "name", "due") };
            application.metadata.rowobjects = new mapTable[] { table("Settings", "name", "note") };
            application.forms = new mapOption[] { form() };
            // A save writes the table files: a folder of the test's own, so no test reads another's.
            ApplicationGlobals.tableDataDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            RealAppData real = new RealAppData(application.name, application);
            // The tables must exist before the rows below can be added to them.
            real.buildTablesFromXml(application.metadata);

            BravinixDataTable items = real.getDataTable("Items");
            // The names go in as b, a, c so that insertion order differs from both name orders:
            // unsorted the grid reads bac, ascending abc, descending cba.
            addRow(items, "1", "b", "1500000000000");
            addRow(items, "2", "a", "1600000000000");
            addRow(items, "3", "c", "1700000000000");
            // The Settings row gets no due cell because other is null; Name starts as start and
            // Note stays unset.
            settings = addRow(real.getDataTable("Settings"), "1", "start", null);

            // Clearing first means no instance from an earlier test remains when this one is
            // created.
            RealAppInstance.clearAppInstances();
            screen = RealAppInstance.createAppInst(new AppData(real)).getGlobalFormByName("Main");
            // Binding in update mode fills the fields from their data sources; the first test
            // expects Name to read start afterwards.
            screen.fieldlist_dataBind_OnPanelShow(mapDataBindType.update, false);
        }

        /// <summary>
        /// Puts a primary key column id ahead of the given columns, so table("Items", "name",
        /// "due") yields id, name, due. Only a column called due is typed as a date; all others are
        /// text.
        /// </summary>
        private static mapTable table(string name, params string[] columns)
        {
            mapTable t = new mapTable();
            t.name = name;
            t.fields = new mapTableField[columns.Length + 1];
            t.fields[0] = new mapTableField();
            t.fields[0].name = "id";
            t.fields[0].pk = true;
            for (int i = 0; i < columns.Length; i++)
            {
                t.fields[i + 1] = new mapTableField();
                t.fields[i + 1].name = columns[i];
                t.fields[i + 1].type = (columns[i] == "due" ? mapFieldDefType.date : mapFieldDefType.text);
            }
            return t;
        }

        /// <summary>
        /// Creates a row under the given key, sets its name cell and, when other is given, its due
        /// cell, then adds it to the table. Cell names are qualified by the table, as in
        /// Items.name. The row is returned so the constructor can keep the Settings row.
        /// </summary>
        private static BravinixDataRow addRow(BravinixDataTable table, string pk, string name, string other)
        {
            BravinixDataRow row = table.newRowWithPK(pk);
            row.setCellData(table.getTableName() + ".name", name, false);
            if (other != null)
                row.setCellData(table.getTableName() + ".due", other, false);
            table.addRowWithPk(row, pk);
            return row;
        }

        /// <summary>
        /// A textbox field bound to table.column, whose id doubles as its title.
        /// </summary>
        private static mapField field(string id, string table, string column)
        {
            mapField f = new mapField();
            f.id = id;
            f.type = mapFieldType.textbox;
            f.title = id;
            f.datatable = table;
            f.datasource = table + "." + column;
            return f;
        }

        /// <summary>
        /// A grid column of Items, 80 wide and labelled with its column name.
        /// </summary>
        private static mapColumn column(string name)
        {
            mapColumn c = new mapColumn();
            c.field = "Items." + name;
            c.label = name;
            c.width = "80";
            return c;
        }

        /// <summary>
        /// Form Main: Name (when it reads "go", its field action writes "done" into Note; while empty, it is
        /// marked "Name is required"), Note, the grid G1 of Items, whose sub-form Edit shows a row's name, and the
        /// label Below.
        /// </summary>
        private static mapOption form()
        {
            mapField name = field("Name", "Settings", "name");
            mapAction write = new mapAction();
            write.action = mapActionTypes.NoAction;
            write.field = "Note";
            write.newvalue = "done";
            mapFieldAction trigger = new mapFieldAction();
            trigger.field = "Name";
            trigger.@operator = mapOperators.eq;
            trigger.value = "go";
            trigger.action = new mapAction[] { write };
            mapAction mark = new mapAction();
            mark.action = mapActionTypes.NoAction;
            mark.validationstr = "Name is required";
            mapFieldAction required = new mapFieldAction();
            required.field = "Name";
            required.@operator = mapOperators.empty;
            required.action = new mapAction[] { mark };
            // Both actions hang on Name: the eq trigger fires on the value go, and the empty one
            // fires on a blank value.
            name.fieldactions = new mapFieldAction[] { trigger, required };

            mapGrid grid = new mapGrid();
            grid.id = "G1";
            grid.table = "Items";
            grid.columns = new mapColumn[] { column("name"), column("due") };
            // Edit is the sub-form that the ShowScreen test opens on the selected row.
            grid.forms = new mapOption[] { option("Edit", field("EditName", "Items", "name")) };

            mapField below = new mapField();
            below.id = below.title = "Below";
            below.type = mapFieldType.label;
            // Below comes after the grid, so the layout test can compare its top with the grid's
            // bottom.
            return option("Main", name, field("Note", "Settings", "note"), grid, below);
        }

        /// <summary>
        /// Wraps the given fields, grids or labels in one tab named like the form, and gives both
        /// the form and the tab empty colour sets.
        /// </summary>
        private static mapOption option(string id, params object[] fields)
        {
            mapTab tab = new mapTab();
            tab.name = id;
            tab.colors = new mapColorsCType();
            tab.fields = new mapFields();
            tab.fields.Items = fields;
            mapOption option = new mapOption();
            option.id = id;
            option.name = id;
            option.colors = new mapColorsCType();
            option.tabs = new mapTabs();
            option.tabs.tab = new mapTab[] { tab };
            return option;
        }

        private BravinixDetailGrid grid()
        {
            // The cast throws if G1 is built as some other kind of grid.
            return (BravinixDetailGrid)screen.getField("G1");
        }

        /// <summary>
        /// The names of the grid's rows in the order shown.
        /// </summary>
        private string shown()
        {
            BravinixGrid g = grid();
            // With no current row, a scroll to the first row is tried; if that fails, the grid has
            // no rows and the result is an empty string.
            if (g.getDataRow() == null && !g.doScroll(0, 1))
                return "";
            // The walk leaves the grid on its last row, so a caller that reads the selection
            // afterwards sees that row.
            while (g.hasPrevRow())
                g.movePrevRow();
            // The leading empty string makes the first cell part of a string concatenation, so a
            // null cell adds nothing.
            string names = "" + g.getDataRow().getCellData("Items.name");
            while (g.hasNextRow())
            {
                g.moveNextRow();
                names += g.getDataRow().getCellData("Items.name");
            }
            return names;
        }

        [Fact]
        public void ScreenFromMapOptionShowsItsFieldsAndGrid()
        {
            Assert.IsType<TextBoxField>(screen.getField("Name"));
            Assert.Equal("start", screen.getField("Name").getValue());
            Assert.Equal(3, grid().getDataTable().getNumRecords());
            Assert.Equal("bac", shown());
            // The grid is taller than its header, which shows that rows are laid out beneath it.
            Assert.True(grid().Height > grid().getHeader().Height);
        }

        [Fact]
        public void FieldEditFiresItsActionsAndSaveWritesTheRow()
        {
            screen.getField("Name").setValue("go");
            Assert.Equal("done", screen.getField("Note").getValue());
            // Both the typed value and the value the action wrote must be pending before the save.
            Assert.True(screen.getAnyFieldChanged());
            Assert.True(screen.saveRecord());
            // The asserts read the Settings row itself, so they pass only if the save wrote the
            // screen's values back into it.
            Assert.Equal("go", settings.getCellData("Settings.name"));
            Assert.Equal("done", settings.getCellData("Settings.note"));
        }

        [Fact]
        public void RequiredMarkGoesOnceTheFieldIsFilledAndTheRecordSaves()
        {
            // Blanking Name fires the empty rule, which sets the mark.
            screen.getField("Name").setValue("");
            Assert.Equal("Name is required", screen.getField("Name").getValidationString());

            screen.getField("Name").setValue("Pump");

            // A non-empty value clears the mark, and the save then succeeds.
            Assert.True(String.IsNullOrEmpty(screen.getField("Name").getValidationString()));
            Assert.True(screen.saveRecord());
            Assert.Equal("Pump", settings.getCellData("Settings.name"));
        }

        [Fact]
        public void SortActionOrdersTheGridAndASecondSortTurnsItRound()
        {
            mapAction sort = new mapAction();
            sort.action = mapActionTypes.GridColumn_Sort;
            sort.field = "grid:Items.name";
            ActionData data = new ActionData(grid(), null, screen.getAppInstance(), screen, screen);
            // The first run orders the rows by name ascending, giving abc; running the same action
            // again reverses them to cba.
            BravinixTrigger.executeAction(sort, data, false);
            Assert.Equal("abc", shown());
            BravinixTrigger.executeAction(sort, data, false);
            Assert.Equal("cba", shown());
        }

        [Fact]
        public void FilterKeepsMatchingRowsAndClearFilterShowsAllAgain()
        {
            // Sorting first fixes the order, so the expected strings follow the names.
            grid().setSort("Items.name");
            // The isnot filter drops rows whose name is b, leaving a and c.
            grid().setFilter("Items.name", "b", "isnot");
            Assert.Equal("ac", shown());
            Assert.Equal("Items.name", grid().getFilterBy());
            mapAction clear = new mapAction();
            clear.action = mapActionTypes.GridColumn_ClearFilter;
            clear.field = "grid:Items.name";
            BravinixTrigger.executeAction(clear, new ActionData(grid(), null, screen.getAppInstance(), screen, screen), false);
            // Clearing removes the filter column and brings the hidden row back.
            Assert.Null(grid().getFilterBy());
            Assert.Equal("abc", shown());
        }

        [Fact]
        public void FieldUnderTheGridMovesDownWhenTheGridGrows()
        {
            // A fourth row with no due date; re-sorting makes the grid pick it up and grow.
            addRow(grid().getDataTable(), "4", "d", null);
            grid().setSort("Items.name");
            Assert.True(((Control)screen.getField("Below")).Top >= grid().Bottom);
        }

        [Fact]
        public void TabHeaderPaintsTheShadowUnderAnUnselectedTab()
        {
            TextTab tab = new TextTab("Second", 80, 20, new Font(FontFamily.GenericSansSerif, 8), true, null, null, screen, true);
            mapColorsCType colors = new mapColorsCType();
            colors.bordercolor = mapColors.LightGreen;
            tab.setColors(colors);
            using (Bitmap bmp = new Bitmap(tab.Width, tab.Height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // OnPaint is protected, so it is called through reflection with a paint event over
                // the tab's client area, and it draws into the bitmap.
                typeof(TextTab).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tab, new object[] { new PaintEventArgs(g, tab.ClientRectangle) });
                // The middle pixel of the bottom row must be the border colour, LightGreen.
                Assert.Equal(Color.LightGreen.ToArgb(), bmp.GetPixel(tab.Width / 2, tab.Height - 1).ToArgb());
            }
        }

        [Fact]
        public void TextCutToTheBoxKeepsItsFullTextUntilEdited()
        {
            // A width of 5 cuts abcdefgh to abcde for display, while getFullText keeps all eight
            // letters.
            FixedWidthField box = new FixedWidthField((TextBoxField)screen.getField("Name"), "abcdefgh", 5, 0, SystemFonts.DefaultFont, false);
            Assert.Equal("abcde", box.Text);
            Assert.Equal("abcdefgh", box.getFullText());
            // Setting Text replaces the full text too, so the cut-off tail is gone.
            box.Text = "xy";
            Assert.Equal("xy", box.getFullText());
        }

        [Fact]
        public void DateFilterKeepsRowsInTheRange()
        {
            grid().setSort("Items.name");
            // For the range 1550000000000 to 1700000000000, b at 1500000000000 falls below it, a
            // at 1600000000000 lies inside, and c at 1700000000000 sits on the upper bound and is
            // kept, which gives ac.
            grid().setFilter("Items.due", 1550000000000L, 1700000000000L);
            Assert.Equal("ac", shown());
        }
    
        [Fact]
        public void ShowScreenActionOpensTheGridFormOnTheSelectedRow()
        {
            grid().setSort("Items.name");
            // After the sort, the scroll selects a and moveNextRow moves to b, the row Edit must
            // show.
            grid().doScroll(0, 1);
            grid().moveNextRow();
            mapAction show = new mapAction();
            show.action = mapActionTypes.ShowScreen;
            show.actionstring = "Form: Edit";
            show.databindtype = mapDataBindType.update;
            BravinixTrigger.executeAction(show, new ActionData(grid(), null, screen.getAppInstance(), screen, screen), false);
            // Edit is looked up on the app instance after the action has opened it.
            ScreenInterface edit = screen.getAppInstance().getFormByName("Edit");
            // Edit is tied to G1 as its parent grid, and EditName reads b from the selected Items
            // row.
            Assert.Same(grid(), edit.getParentGrid());
            Assert.Equal("b", edit.getFieldList().getField("EditName").getValue());
            // The opened form is hidden again after the checks.
            edit.hideme();
        }
    }
}
