// Stands in for the designer's lost .resx files (pictures, icons and image lists): at build time it writes,
// for every class of the designer library that reads resources, a .resources file whose objects are blank
// placeholders of the right kind and size, so every form and control opens. It reads the sources to find
// them: a ComponentResourceManager(typeof(X)) or ResourceManager("Bravinix.AppBuilder.Library.X") starts the
// resources of X, and each GetObject("name") after it is one entry, typed by its cast. Icons are 32x32,
// images 16x16 (device skins: their screen with a border; logos and chart pictures larger), image lists
// hold as many 16x16 images as keys are set. Strings and word lists are left out: their reads give null.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;

class BlankResources
{
    const string ns = "Bravinix.AppBuilder.Library.";

    // Device skins: the screen of the device (MapEditPanel.screenSizes) with a 30 pixel border at the sides
    // and 80 above and below.
    static Dictionary<string, Size> screens = new Dictionary<string, Size> {
        { "HTC_Aria", new Size(320, 480) }, { "Motorola_Quench", new Size(320, 480) }, { "Samsung_Galaxy", new Size(320, 480) },
        { "_8100", new Size(240, 260) }, { "_8700r_01", new Size(320, 240) }, { "_8900", new Size(480, 360) },
        { "_9000", new Size(480, 320) }, { "_9105", new Size(360, 400) }, { "_9530", new Size(360, 480) },
        { "_29550", new Size(360, 480) }, { "_9630", new Size(480, 360) }, { "_9700", new Size(480, 360) },
        { "_9800", new Size(360, 480) }, { "genericWM6", new Size(240, 320) }, { "Intermec_CN3_07b", new Size(240, 320) },
        { "Intermec_CN50_Tour", new Size(240, 320) }, { "blackberry_playbook_portrait", new Size(600, 1024) },
        { "blackberry_playbook", new Size(1024, 600) }, { "iPhone", new Size(320, 480) },
        { "iPADportrait", new Size(768, 1024) }, { "iPAD", new Size(1024, 768) } };

    static string[] large = { "AppleLogo", "androidLogo", "blackberrylogo", "WMLogo", "reddragon",
        "BarChartControl", "PieChartControl", "LineChartControl" };

    static void Main(string[] args)
    {
        Dictionary<string, Dictionary<string, object>> resources = new Dictionary<string, Dictionary<string, object>>();
        Regex start = new Regex(@"ComponentResourceManager\(typeof\((\w+)\)\)|ResourceManager\(""Bravinix\.AppBuilder\.Library\.([\w.]+)""");
        Regex entry = new Regex(@"(?:\(\(([\w.<>]+)\)\()?\w+\.GetObject\(""([^""]+)""");
        foreach (string file in Directory.GetFiles(args[0], "*.cs", SearchOption.AllDirectories))
        {
            string text = File.ReadAllText(file);
            MatchCollection starts = start.Matches(text);
            for (int i = 0; i < starts.Count; i++)
            {
                string name = starts[i].Groups[1].Success ? starts[i].Groups[1].Value : starts[i].Groups[2].Value;
                if (!resources.ContainsKey(name))
                    resources[name] = new Dictionary<string, object>();
                int end = i + 1 < starts.Count ? starts[i + 1].Index : text.Length;
                foreach (Match m in entry.Matches(text.Substring(starts[i].Index, end - starts[i].Index)))
                {
                    object blank = makeBlank(m.Groups[1].Value, m.Groups[2].Value, text);
                    if (blank != null)
                        resources[name][m.Groups[2].Value] = blank;
                }
            }
        }
        // The chart control picks its picture by a name it computes.
        foreach (string chart in new string[] { "BarChartControl", "PieChartControl", "LineChartControl" })
            resources["MapChartControl"][chart] = makeBlank("", chart, "");

        Directory.CreateDirectory(args[1]);
        foreach (KeyValuePair<string, Dictionary<string, object>> r in resources)
            using (ResourceWriter writer = new ResourceWriter(Path.Combine(args[1], ns + r.Key + ".resources")))
                foreach (KeyValuePair<string, object> e in r.Value)
                    writer.AddResource(e.Key, e.Value);
    }

    /// <summary>
    /// An entry without a cast is a picture (the Pictures and Resources classes cast after the read).
    /// </summary>
    static object makeBlank(string type, string name, string text)
    {
        if (type == "System.Drawing.Icon")
            return blankIcon();
        if (type == "System.Windows.Forms.ImageListStreamer")
        {
            string list = name.Substring(0, name.IndexOf('.'));
            Image[] images = new Image[Regex.Matches(text, Regex.Escape(list) + @"\.Images\.SetKeyName\(").Count];
            ImageList imageList = new ImageList();
            for (int i = 0; i < images.Length; i++)
            {
                images[i] = new Bitmap(16, 16);
                imageList.Images.Add(images[i]);
            }
            // Mono writes a streamer from what its images and image_size fields hold, which only
            // reading one fills in, so they are set here.
            ImageListStreamer streamer = imageList.ImageStream;
            typeof(ImageListStreamer).GetField("images", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(streamer, images);
            typeof(ImageListStreamer).GetField("image_size", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(streamer, imageList.ImageSize);
            return streamer;
        }
        if (type != "" && type != "object" && type != "System.Drawing.Image" && type != "System.Drawing.Bitmap")
            return null;
        if (screens.ContainsKey(name))
            return new Bitmap(screens[name].Width + 60, screens[name].Height + 160);
        if (Array.IndexOf(large, name) >= 0)
            return new Bitmap(120, 80);
        return new Bitmap(16, 16);
    }

    /// <summary>
    /// A 32x32 icon, every pixel transparent: one 32-bit image with its AND mask.
    /// </summary>
    static Icon blankIcon()
    {
        MemoryStream ico = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ico);
        int size = 40 + 32 * 32 * 4 + 32 * 4;
        w.Write((short)0); w.Write((short)1); w.Write((short)1);
        w.Write((byte)32); w.Write((byte)32); w.Write((byte)0); w.Write((byte)0);
        w.Write((short)1); w.Write((short)32); w.Write(size); w.Write(22);
        w.Write(40); w.Write(32); w.Write(64); w.Write((short)1); w.Write((short)32);
        w.Write(0); w.Write(32 * 32 * 4 + 32 * 4); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
        w.Write(new byte[32 * 32 * 4]);
        for (int i = 0; i < 32 * 4; i++)
            w.Write((byte)0xFF);
        ico.Position = 0;
        return new Icon(ico);
    }
}
