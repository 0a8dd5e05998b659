// Stand-in for Infragistics.Win (the shared part of the Infragistics WinForms controls): Appearance and its
// FontData, the shared enums, ValueList and the UI element events. An Appearance holds the colours, font,
// image and alignment a control shows; the stand-in controls apply it to their plain WinForms base.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum HAlign { Default, Left, Center, Right }
    public enum VAlign { Default, Top, Middle, Bottom }
    public enum GradientStyle { Default, None, Vertical, Horizontal }
    public enum GradientAlignment { Default, Element, Container, Form, Client }
    public enum Alpha { Default, UseAlphaLevel, Opaque, Transparent }
    public enum TextTrimming { Default, None, Character, EllipsisCharacter, EllipsisWord, EllipsisPath, Word }
    public enum TextRenderingMode { Default, GDI, GDIPlus }
    public enum HeaderStyle { Default, Standard, XPThemed, WindowsXPCommand, WindowsVista }
    public enum UIElementBorderStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised, InsetSoft, RaisedSoft, Etched, Rounded1, Rounded4 }
    public enum UIElementButtonStyle { Default, Button, Button3D, ButtonSoft, Flat, FlatBorderless, FlatBorderlessButton, Borderless, Office2007RibbonButton, Office2003ToolbarButton, VisualStudio2005Button, VisualStudio2005ButtonRaisedGlassShallow, WindowsVistaButton, Automatic }
    public enum EmbeddableElementDisplayStyle { Default, Standard, Office2000, OfficeXP, Office2003, Office2007, VisualStudio2005, WindowsVista }

    /// <summary>
    /// Base of Appearance: what a caller may read or set through the base type.
    /// </summary>
    public abstract class AppearanceBase
    {
        public abstract Color BackColor { get; set; }
        public abstract object Image { get; set; }
    }

    /// <summary>
    /// A set of display settings. Every change raises Changed, so the control using it shows the change.
    /// </summary>
    public class Appearance : AppearanceBase
    {
        private Color backColor = Color.Empty, foreColor = Color.Empty;
        private object image;
        private HAlign textHAlign, imageHAlign;
        private VAlign textVAlign, imageVAlign;
        private FontData fontData;

        public event EventHandler Changed;

        public Appearance() { }
        public Appearance(string key, int id) { Key = key; }

        public string Key { get; set; }
        public override Color BackColor { get { return backColor; } set { backColor = value; changed(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; changed(); } }
        public override object Image { get { return image; } set { image = value; changed(); } }
        public HAlign TextHAlign { get { return textHAlign; } set { textHAlign = value; changed(); } }
        public VAlign TextVAlign { get { return textVAlign; } set { textVAlign = value; changed(); } }
        public string TextHAlignAsString { get { return TextHAlign.ToString(); } set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value); } }
        public string TextVAlignAsString { get { return TextVAlign.ToString(); } set { TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value); } }
        public HAlign ImageHAlign { get { return imageHAlign; } set { imageHAlign = value; changed(); } }
        public VAlign ImageVAlign { get { return imageVAlign; } set { imageVAlign = value; changed(); } }
        public FontData FontData { get { return fontData ?? (fontData = new FontData(this)); } }

        // Kept as set; plain WinForms controls draw no gradients, second colours or themed alpha.
        public Color BackColor2 { get; set; }
        public Color BackColorDisabled { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderColor2 { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public Alpha ThemedElementAlpha { get; set; }

        internal void changed()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// The font to show: the control's font with the set name, size, bold and italic.
        /// </summary>
        internal Font getFont(Font font)
        {
            if (fontData == null)
                return font;
            FontStyle style = font.Style;
            if (fontData.Bold != DefaultableBoolean.Default)
                style = fontData.Bold == DefaultableBoolean.True ? style | FontStyle.Bold : style & ~FontStyle.Bold;
            if (fontData.Italic != DefaultableBoolean.Default)
                style = fontData.Italic == DefaultableBoolean.True ? style | FontStyle.Italic : style & ~FontStyle.Italic;
            return new Font(fontData.Name ?? font.FontFamily.Name, fontData.SizeInPoints > 0 ? fontData.SizeInPoints : font.SizeInPoints, style);
        }

        internal static ContentAlignment getAlignment(HAlign h, VAlign v, ContentAlignment current)
        {
            int col = h == HAlign.Left ? 0 : h == HAlign.Center ? 1 : h == HAlign.Right ? 2 : -1;
            int row = v == VAlign.Top ? 0 : v == VAlign.Middle ? 1 : v == VAlign.Bottom ? 2 : -1;
            int cur = (int)Math.Log((int)current, 2);
            int r = row == -1 ? cur / 4 : row, c = col == -1 ? cur % 4 : col;
            return (ContentAlignment)(1 << (r * 4 + c));
        }

        /// <summary>
        /// Shows the appearance on a plain control: colours, font, and for labels and buttons text and image.
        /// </summary>
        internal void applyTo(Control control)
        {
            if (backColor != Color.Empty)
                control.BackColor = backColor;
            if (foreColor != Color.Empty)
                control.ForeColor = foreColor;
            if (fontData != null)
                control.Font = getFont(control.Font);
            if (control is Label)
            {
                Label label = (Label)control;
                label.TextAlign = getAlignment(textHAlign, textVAlign, label.TextAlign);
                if (image is Image)
                    label.Image = (Image)image;
                label.ImageAlign = getAlignment(imageHAlign, imageVAlign, label.ImageAlign);
            }
            else if (control is ButtonBase)
            {
                ButtonBase button = (ButtonBase)control;
                button.TextAlign = getAlignment(textHAlign, textVAlign, button.TextAlign);
                if (image is Image)
                    button.Image = (Image)image;
                button.ImageAlign = getAlignment(imageHAlign, imageVAlign, button.ImageAlign);
            }
            else if (control is TextBox)
            {
                ((TextBox)control).TextAlign = textHAlign == HAlign.Center ? HorizontalAlignment.Center : textHAlign == HAlign.Right ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
        }
    }

    /// <summary>
    /// Keeps a control's Appearance shown on the control: applied when set and again whenever it changes.
    /// </summary>
    internal class AppearanceHolder
    {
        private Control control;
        private Appearance value;
        private EventHandler handler;

        public AppearanceHolder(Control control)
        {
            this.control = control;
            handler = delegate { value.applyTo(this.control); };
        }

        public Appearance get()
        {
            if (value == null)
                set(new Appearance());
            return value;
        }

        public void set(Appearance appearance)
        {
            if (value != null)
                value.Changed -= handler;
            value = appearance;
            if (value != null)
            {
                value.Changed += handler;
                value.applyTo(control);
            }
        }
    }

    /// <summary>
    /// The font part of an Appearance.
    /// </summary>
    public class FontData
    {
        private Appearance owner;
        private DefaultableBoolean bold, italic;
        private float sizeInPoints;
        private string name;

        internal FontData(Appearance owner) { this.owner = owner; }

        public DefaultableBoolean Bold { get { return bold; } set { bold = value; owner.changed(); } }
        public DefaultableBoolean Italic { get { return italic; } set { italic = value; owner.changed(); } }
        public float SizeInPoints { get { return sizeInPoints; } set { sizeInPoints = value; owner.changed(); } }
        public string Name { get { return name; } set { name = value; owner.changed(); } }
        public string BoldAsString { get { return Bold.ToString(); } set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value); } }
        public string ItalicAsString { get { return Italic.ToString(); } set { Italic = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value); } }
    }

    /// <summary>
    /// Named appearances of a grid layout.
    /// </summary>
    public class AppearancesCollection : List<Appearance>
    {
        public Appearance this[string key] { get { return Find(delegate(Appearance a) { return a.Key == key; }); } }
    }

    /// <summary>
    /// A list of value / display text pairs, shown as a drop-down list in grid cells.
    /// </summary>
    public class ValueList
    {
        private ValueListItemsCollection items = new ValueListItemsCollection();

        public ValueList() { }
        public ValueList(string key) { Key = key; }

        public string Key { get; set; }
        public ValueListItemsCollection ValueListItems { get { return items; } }
    }

    public class ValueListItem
    {
        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        public object DataValue { get; set; }
        public string DisplayText { get; set; }

        public override string ToString()
        {
            return DisplayText;
        }
    }

    public class ValueListItemsCollection : List<ValueListItem>
    {
        public ValueListItem Add(object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem(dataValue, displayText);
            base.Add(item);
            return item;
        }

        public ValueListItem Add(object dataValue)
        {
            return Add(dataValue, dataValue == null ? "" : dataValue.ToString());
        }
    }

    public class ValueListsCollection : List<ValueList>
    {
        public ValueList Add(string key)
        {
            ValueList list = new ValueList(key);
            Add(list);
            return list;
        }

        public ValueList this[string key] { get { return Find(delegate(ValueList l) { return l.Key == key; }); } }
    }

    /// <summary>
    /// A displayed part of a control (a grid cell, a column header, a tree node row) and what it shows.
    /// </summary>
    public class UIElement
    {
        private object context;

        public UIElement(Rectangle rect, object context)
        {
            Rect = rect;
            this.context = context;
        }

        public Rectangle Rect { get; private set; }
        /// <summary>
        /// In this stub the inner rectangle is always one pixel in from Rect on every side,
        /// whatever the border style. Infragistics works it out from the element's border style and
        /// the sides that have borders.
        /// </summary>
        public Rectangle RectInsideBorders { get { return Rectangle.Inflate(Rect, -1, -1); } }
        public Control Control { get; internal set; }

        /// <summary>
        /// The object shown by this element when it is of the given type, else null.
        /// </summary>
        public object GetContext(Type type)
        {
            // This stub looks only at the element's own context. Infragistics also searches the
            // element's parent elements for a context of that type, so a lookup that succeeds
            // there through a parent gives null here.
            return type.IsInstanceOfType(context) ? context : null;
        }
    }

    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element) { Element = element; }
        public UIElement Element { get; private set; }
    }

    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);
}

namespace Infragistics.Win.Layout
{
    public enum FlowLayoutAlignment { Near, Center, Far, Left = Near, Right = Far }
    public enum GridBagLayoutAllowMoving { Default, None, AllowAll, AllowRow, AllowColumn }
    public enum GridBagLayoutAllowSpanSizing { Default, None, AllowAll, AllowRow, AllowColumn }
}

namespace Infragistics.Win.UltraWinScrollBar
{
    public enum ScrollBarViewStyle { Default, Standard, Office2007, UltraFlat, XP }

    public class ScrollBarLook
    {
        public ScrollBarViewStyle ViewStyle { get; set; }
    }
}

namespace Infragistics.Win.UltraWinTabs
{
    public enum TabLayoutStyle { SingleRowAutoSize, SingleRowFixed, SingleRowSizeToFit, SingleRowTabsPerRow, MultiRowAutoSize, MultiRowFixed, MultiRowSizeToFit, MultiRowTabsPerRow }
    public enum TabOrientation { Default, TopLeft, TopRight, BottomLeft, BottomRight, LeftTop, LeftBottom, RightTop, RightBottom }
    public enum TabButtonStyle { Default, Standard, Flat, PopupBorderless, Borderless, Button3D }
}
