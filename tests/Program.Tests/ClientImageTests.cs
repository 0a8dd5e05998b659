/*
 * Checks that a JPEG stored in a record's bitmap column reaches an image field and a grid image
 * column, scaled and drawn, and that the field's context menu, preview mark and camera import
 * behave. The constructor builds an in-memory application whose single Settings row holds a 400 by
 * 300 red and blue picture, then binds its Main screen to that row. The tests then reach the field
 * through field() and its picture through shown(). The stylus helpers drive the real pointer
 * through the X test extension, so the hold test needs a running X display. The grid test builds
 * its own application the same way, around a secondary table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using MAPClient;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The client's image field: pictures are decoded and scaled by the device's imaging factory (the
    /// ole32 / imaging stand-in in stubs/CeNative) into a screen's field bound to Settings.photo.
    /// </summary>
    [Collection("Client")]
    public class ClientImageTests
    {
        /// <summary>
        /// The Main screen built in the constructor, already bound to the Settings row, so tests
        /// can read its fields without showing it.
        /// </summary>
        private BravinixPanelScreen screen;
        /// <summary>
        /// The Settings row keyed "1"; the camera test reads its photo cell back after a save.
        /// </summary>
        private BravinixDataRow settings;

        public ClientImageTests()
        {
            // The app object is created only when none exists yet, so the tests of the collection
            // share one instance.
            if (MapApp.getApp() == null)
                new MapApp(null, null, new string[0]);
            // The id column is the primary key, so newRowWithPK can key the row as "1".
            mapTable table = new mapTable();
            table.name = "Settings";
            table.fields = new mapTableField[] { new mapTableField(), new mapTableField() };
            table.fields[0].name = "id";
            table.fields[0].pk = true;
            table.fields[1].name = "photo";
            table.fields[1].type = mapFieldDefType.bitmap;
            mapApplication application = new mapApplication();
            application.name = "Images";
            application.metadata = new mapMetaData();
            application.metadata.rowobjects = new mapTable[] { table };
            mapField photo = new mapField();
            photo.id = "Photo";
            photo.type = mapFieldType.image;
            photo.datatable = "Settings";
            photo.datasource = "Settings.photo";
            // Three menu items; the hold test expects every popup to carry exactly these 3.
            photo.contextmenus = new mapMenuItem[] { new mapMenuItem() { label = "Show Image" }, new mapMenuItem() { label = "Camera" }, new mapMenuItem() { label = "From File" } };
            mapTab tab = new mapTab();
            tab.name = "Main";
            tab.colors = new mapColorsCType();
            tab.fields = new mapFields();
            tab.fields.Items = new object[] { photo };
            mapOption form = new mapOption();
            form.id = form.name = "Main";
            form.colors = new mapColorsCType();
            form.tabs = new mapTabs();
            form.tabs.tab = new mapTab[] { tab };
            application.forms = new mapOption[] { form };
            // A save writes the table files: a folder of the test's own, so no test reads another's.
            ApplicationGlobals.tableDataDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            // Builds the application's data tables from the metadata before any row can be added.
            RealAppData real = new RealAppData(application.name, application);
            real.buildTablesFromXml(application.metadata);

            BravinixDataTable rows = real.getDataTable("Settings");
            // The picture is put into the row before the row is added to the table under the same
            // key "1".
            settings = rows.newRowWithPK("1");
            settings.setCellData("Settings.photo", picture(400, 300), false);
            rows.addRowWithPk(settings, "1");
            // Clears app instances left from earlier tests before this test's instance is created.
            RealAppInstance.clearAppInstances();
            screen = RealAppInstance.createAppInst(new AppData(real)).getGlobalFormByName("Main");
            // Update binding loads the row's picture into the Photo field before any test looks at
            // it.
            screen.fieldlist_dataBind_OnPanelShow(mapDataBindType.update, false);
        }

        /// <summary>
        /// A JPEG whose left half is red and right half blue.
        /// </summary>
        private static byte[] picture(int width, int height)
        {
            // JPEG is lossy, so the tests check colour channels against thresholds rather than
            // exact values.
            using (Bitmap bmp = new Bitmap(width, height))
            using (MemoryStream jpeg = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Red);
                    // The blue part starts at width / 2: for 400 it covers columns 200 to 399, and
                    // for an odd width such as 401 the last column stays red.
                    g.FillRectangle(Brushes.Blue, width / 2, 0, width / 2, height);
                }
                bmp.Save(jpeg, ImageFormat.Jpeg);
                // The bytes are copied out before the stream and bitmap are disposed.
                return jpeg.ToArray();
            }
        }

        private BravinixBitmapField field()
        {
            // The cast throws if the Photo field is not a bitmap field.
            return (BravinixBitmapField)screen.getField("Photo");
        }

        private Bitmap shown()
        {
            // Single throws unless the field has exactly one PictureBox child.
            return (Bitmap)field().Controls.OfType<PictureBox>().Single().Image;
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr display);
        [DllImport("libX11.so.6")]
        private static extern int XCloseDisplay(IntPtr display);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);
        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, ulong delay);

        /// <summary>
        /// The stylus, through the X server's test extension: the pointer goes to a point of the screen,
        /// where its left button is pressed (true) or let go (false) in turn.
        /// </summary>
        internal static void stylus(Point at, params bool[] presses)
        {
            // A null display name makes Xlib use the DISPLAY environment variable.
            IntPtr display = XOpenDisplay(null);
            // Screen -1 moves the pointer on the current screen, and a delay of 0 sends the event
            // at once.
            XTestFakeMotionEvent(display, -1, at.X, at.Y, 0);
            foreach (bool press in presses)
                XTestFakeButtonEvent(display, 1, press, 0);
            // Flushing sends the queued fake events to the server before the connection closes.
            XFlush(display);
            XCloseDisplay(display);
        }

        /// <summary>
        /// The stylus a second later, from another thread, while a menu holds the test's one; the
        /// event is set as it starts.
        /// </summary>
        internal static ManualResetEvent stylusLater(Point at, params bool[] presses)
        {
            // A manual-reset event stays set once signalled, so the test's polling WaitOne cannot
            // miss it.
            ManualResetEvent started = new ManualResetEvent(false);
            // The event is set before the taps, so it is already signalled when the menu closes
            // and the test's pumping loop can end.
            new Thread(() => { Thread.Sleep(1000); started.Set(); stylus(at, presses); }).Start();
            return started;
        }

        /// <summary>
        /// A tap-and-hold on the picture (the left button held still) opens the field's context menu
        /// with its items once, hold after hold; a tap beside the menu closes it.
        /// </summary>
        [Fact]
        public void EachHoldOnThePictureShowsTheFieldsMenuOnce()
        {
            // The screen must be shown so that the box has screen coordinates for PointToScreen.
            screen.Show();
            PictureBox box = field().Controls.OfType<PictureBox>().Single();
            // The menu is a private field, so reflection is used to reach it; the Popup handler
            // then records the item count each time the menu opens.
            ContextMenu menu = (ContextMenu)typeof(BravinixBitmapField).GetField("contextmenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(field());
            List<int> items = new List<int>();
            menu.Popup += delegate { items.Add(menu.MenuItems.Count); };
            // Two holds show that a second hold opens the menu once more and does not add its
            // items a second time.
            for (int hold = 0; hold < 2; hold++)
            {
                Application.DoEvents();
                // Presses and keeps the button down at x 40, half-way down the box, inside the
                // picture.
                stylus(box.PointToScreen(new Point(40, box.Height / 2)), true);
                // A second later: the pointer moves to the box's corner (2, 2), the hold is
                // released, and a press and release there closes the menu.
                ManualResetEvent tapped = stylusLater(box.PointToScreen(new Point(2, 2)), false, true, false);
                while (!tapped.WaitOne(10))
                    Application.DoEvents();
                // Lets the closing menu's messages drain before the next hold starts.
                Thread.Sleep(200);
                Application.DoEvents();
            }
            // One popup per hold, each with all 3 items.
            Assert.Equal(new int[] { 3, 3 }, items);
        }

        [Fact]
        public void ImageFieldShowsTheRecordsPictureScaledIntoTheField()
        {
            // The field's picture after binding; the constructor never shows the screen for this
            // test.
            Bitmap bmp = shown();
            PictureBox box = field().Controls.OfType<PictureBox>().Single();
            // 400 x 300 keeps its 4:3 shape and fills the height of the field's box.
            Assert.Equal(new Size(400 * box.Height / 300, box.Height), bmp.Size);
            // The scaled width stays below the box's width, so the height is the side that limits
            // the scaling.
            Assert.True(bmp.Width < box.Width);
            // Near the left edge the picture is red and near the right edge it is blue, which
            // shows that it was not mirrored or cropped to one half.
            Assert.True(bmp.GetPixel(5, 5).R > 200 && bmp.GetPixel(5, 5).B < 50);
            Assert.True(bmp.GetPixel(bmp.Width - 5, 5).B > 200 && bmp.GetPixel(bmp.Width - 5, 5).R < 50);
        }

        /// <summary>
        /// The preview's zoom mark takes the inverse of the picture's average colour, 127 less each
        /// channel.
        /// </summary>
        [Fact]
        public void PreviewMarkColourFollowsThePicture()
        {
            // A 7 by 3 picture filled with one colour, so its average is exactly (10, 20, 30).
            Bitmap bmp = new Bitmap(7, 3, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(Color.FromArgb(10, 20, 30));
            ThumbnailViewer viewer = new ThumbnailViewer();
            viewer.setImage(bmp);

            // Each expected channel is 127 minus the fill's: 127 − 10 = 117, 127 − 20 = 107, 127 −
            // 30 = 97, with alpha 128.
            Assert.Equal(Color.FromArgb(128, 117, 107, 97), viewer.MarkColor);
        }

        [Fact]
        public void CameraPictureIsImportedIntoTheFieldAndSavedInTheRecord()
        {
            // The timer takes the picture in the camera dialog, then answers Yes to importing it.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            // Ticks every 200 ms on the UI thread, so they run while the dialogs opened by
            // menuCamera are pumping messages.
            timer.Interval = 200;
            timer.Tick += delegate
            {
                // The open forms are copied first, because a click can close a form while the loop
                // runs.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // OnClick is protected, so reflection raises the capture control's Click as a
                    // tap would.
                    if (form is CECamera.CameraForm && form.Visible)
                        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(((CECamera.CameraForm)form).CameraCapture, new object[] { EventArgs.Empty });
                    else if (form.GetType().Name == "MessageBoxForm")
                    {
                        // The timer stops before the Yes click, so no later tick acts on another
                        // form.
                        timer.Stop();
                        form.Controls.OfType<Button>().First(b => b.Text.Contains("Yes")).PerformClick();
                    }
                }
            };
            timer.Start();
            // Returns once the timer has dealt with both dialogs; by then the picture is in the
            // field.
            field().menuCamera();

            Bitmap bmp = shown();
            // The imported picture is shown at 100 by 100.
            Assert.Equal(new Size(100, 100), bmp.Size);
            Assert.True(screen.saveRecord());
            byte[] photo = (byte[])settings.getCellData("Settings.photo");
            // A JPEG stream starts with the bytes FF D8, so the saved cell holds JPEG data.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, photo.Take(2).ToArray());
            // The field's value and the record's cell are the same array object.
            Assert.Same(photo, field().getValue());
        }

        [Theory]
        [InlineData(mapGridLayout.vert)]
        [InlineData(mapGridLayout.horiz)]
        public void GridImageColumnDrawsTheRecordsPictureOnceTheBackgroundQueueHasDecodedIt(mapGridLayout layout)
        {
            mapTable table = new mapTable();
            table.name = "Items";
            table.fields = new mapTableField[] { new mapTableField(), new mapTableField() };
            table.fields[0].name = "id";
            table.fields[0].pk = true;
            table.fields[1].name = "photo";
            // What the designer's check makes of a bitmap column.
            table.fields[1].type = mapFieldDefType.blob;
            mapGrid grid = new mapGrid();
            grid.id = "G1";
            grid.table = "Items";
            // The theory runs once for each grid layout.
            grid.layout = layout;
            grid.horizspan = "2";
            grid.columns = new mapColumn[] { new mapColumn() };
            grid.columns[0].field = "Items.photo";
            // A column 60 wide and 40 high; the pixel checks at x 5 and x 45 fall on either side
            // of its middle.
            grid.columns[0].width = "60";
            grid.columns[0].height = "40";
            mapTab tab = new mapTab();
            tab.name = "Main";
            tab.colors = new mapColorsCType();
            tab.fields = new mapFields();
            tab.fields.Items = new object[] { grid };
            mapOption form = new mapOption();
            form.id = form.name = "Main";
            form.colors = new mapColorsCType();
            form.tabs = new mapTabs();
            form.tabs.tab = new mapTab[] { tab };
            mapApplication application = new mapApplication();
            application.name = "Gallery";
            application.metadata = new mapMetaData();
            application.metadata.secondarytables = new mapTable[] { table };
            application.forms = new mapOption[] { form };
            RealAppData real = new RealAppData(application.name, application);
            real.buildTablesFromXml(application.metadata);
            BravinixDataRow item = real.getDataTable("Items").newRowWithPK("1");
            item.setCellData("Items.photo", picture(400, 300), false);
            real.getDataTable("Items").addRowWithPk(item, "1");
            RealAppInstance.clearAppInstances();
            BravinixPanelScreen gallery = RealAppInstance.createAppInst(new AppData(real)).getGlobalFormByName("Main");
            // Binding gives the grid its row; the picture is drawn later, once decoded.
            gallery.fieldlist_dataBind_OnPanelShow(mapDataBindType.update, false);
            // The rows below the header: the cell decodes its bytes on the background queue and paints them once there.
            Control rows = ((Control)gallery.getField("G1")).Controls.Cast<Control>().Single(c => !(c is HeaderRowManager)).Controls[0];

            // Thresholds leave room for JPEG colour noise.
            Func<Color, bool> red = c => c.R > 200 && c.G < 50 && c.B < 50;
            using (Bitmap drawn = new Bitmap(rows.Width, rows.Height))
            {
                // Redraws the rows up to 100 times, 100 ms apart (about 10 seconds), until the
                // decoded red shows at (5, 5).
                for (int i = 0; i < 100 && !red(drawn.GetPixel(5, 5)); i++)
                {
                    System.Threading.Thread.Sleep(100);
                    rows.DrawToBitmap(drawn, new Rectangle(0, 0, drawn.Width, drawn.Height));
                }
                Assert.True(red(drawn.GetPixel(5, 5)));
                // Past the middle of the cell the picture is blue, so the whole picture was drawn,
                // not only a red fill.
                Assert.True(drawn.GetPixel(45, 5).B > 200 && drawn.GetPixel(45, 5).R < 50);
            }
            // Keeps the application data reachable until here, so the garbage collector cannot
            // collect it while the background decode is running.
            GC.KeepAlive(real);
        }
    }
}
