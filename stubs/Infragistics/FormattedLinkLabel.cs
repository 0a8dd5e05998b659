// Stand-in for Infragistics.Win.FormattedLinkLabel: UltraFormattedLinkLabel and UltraFormattedTextEditor on the
// plain WinForms LinkLabel. A formatted value is shown as its text: <br/> breaks the line, other tags are
// dropped, entities are decoded and each <a href="..."> becomes a link that opens its address when clicked.
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win.FormattedLinkLabel
{
    public enum TreatValueAs { Auto, FormattedText, ParsedFormattedText, URL }

    public class ParsedFormattedTextValue
    {
        public ParsedFormattedTextValue(string value) { Value = value; }
        public string Value { get; private set; }

        public override string ToString()
        {
            return Value;
        }
    }

    public class UltraFormattedLinkLabel : LinkLabel, ISupportInitialize
    {
        private static Regex tag = new Regex("<(/?)(\\w+)([^>]*)>");
        private static Regex href = new Regex("href\\s*=\\s*[\"']?([^\"' >]*)");

        private AppearanceHolder appearance;
        private object value;

        public Appearance Appearance { get { return holder().get(); } set { holder().set(value); } }
        public TreatValueAs TreatValueAs { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public UIElement UIElement { get { return new UIElement(ClientRectangle, this) { Control = this }; } }

        public new UIElementBorderStyle BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; }
            set { base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        /// <summary>
        /// Plain text, shown as it is with no links.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Links.Clear();
                this.value = value;
            }
        }

        /// <summary>
        /// The formatted text (a string or a ParsedFormattedTextValue), shown with its links.
        /// </summary>
        public object Value
        {
            get { return value; }
            set
            {
                string source = value == null ? "" : value.ToString();
                StringBuilder text = new StringBuilder();
                int pos = 0, linkStart = -1;
                string address = null;
                List<LinkArea> areas = new List<LinkArea>();
                List<string> addresses = new List<string>();
                foreach (Match m in tag.Matches(source))
                {
                    text.Append(WebUtility.HtmlDecode(source.Substring(pos, m.Index - pos)));
                    pos = m.Index + m.Length;
                    string name = m.Groups[2].Value.ToLower();
                    if (name == "br")
                        text.Append("\n");
                    else if (name == "a" && m.Groups[1].Value == "")
                    {
                        linkStart = text.Length;
                        address = href.Match(m.Groups[3].Value).Groups[1].Value;
                    }
                    else if (name == "a" && linkStart >= 0)
                    {
                        areas.Add(new LinkArea(linkStart, text.Length - linkStart));
                        addresses.Add(address);
                        linkStart = -1;
                    }
                }
                text.Append(WebUtility.HtmlDecode(source.Substring(pos)));
                Text = text.ToString();
                for (int i = 0; i < areas.Count; i++)
                    Links.Add(areas[i].Start, areas[i].Length, addresses[i]);
                this.value = value;
            }
        }

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            if (e.Link.LinkData is string && e.Link.LinkData.ToString() != "")
            {
                // Mono looks up the desktop's opener for an address but never runs it: on Linux xdg-open is run here
                if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
                    Process.Start("xdg-open", "\"" + e.Link.LinkData + "\"");
                else
                    Process.Start(e.Link.LinkData.ToString());
            }
        }

        private AppearanceHolder holder()
        {
            return appearance ?? (appearance = new AppearanceHolder(this));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>
    /// Shows formatted text as UltraFormattedLinkLabel does; the designer uses it read-only.
    /// </summary>
    public class UltraFormattedTextEditor : UltraFormattedLinkLabel
    {
        public bool ReadOnly { get; set; }

        /// <summary>
        /// The space between the border and the text, the same on both sides.
        /// </summary>
        public new Size Padding
        {
            get { return new Size(base.Padding.Left, base.Padding.Top); }
            set { base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
        }
    }
}
