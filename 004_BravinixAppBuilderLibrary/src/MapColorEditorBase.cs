/*
 * Shows a mapColors value in the property grid as an owner-drawn drop-down list with a colour
 * swatch per item, and paints the same swatch beside the value in the grid. EditValue builds the
 * list from the enum, filtered by allowTransparent, and hands it to the editor service, which
 * holds the call until the drop-down closes. list_DrawItem and PaintValue both draw through
 * paintSwatch, so the list and the grid cell look alike.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Property-grid editor for a mapColors value: a drop-down list of the colours, each with its
    /// swatch. Subclasses say through allowTransparent whether Transparent and none are offered.
    /// </summary>
    public class MapColorEditorBase : UITypeEditor
    {
        protected virtual bool allowTransparent()
        {
            return true;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Closing the list without a click keeps the old value.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (editorService == null)
                return value;
            ListBox list = new ListBox();
            list.DrawMode = DrawMode.OwnerDrawFixed;
            list.BorderStyle = BorderStyle.None;
            foreach (mapColors c in Enum.GetValues(typeof(mapColors)))
                if (allowTransparent() || (c != mapColors.Transparent && c != mapColors.none))
                    list.Items.Add(c);
            // Sizes the list to show every colour without scrolling; 20 items of 16 pixels each
            // give a height of 320.
            list.Height = list.ItemHeight * list.Items.Count;
            // If the current value was filtered out, such as Transparent when allowTransparent is
            // false, nothing is preselected.
            list.SelectedItem = value;
            list.DrawItem += new DrawItemEventHandler(list_DrawItem);
            // A click picks an item and closes the drop-down, which lets DropDownControl below
            // return.
            list.Click += delegate { editorService.CloseDropDown(); };
            editorService.DropDownControl(list);
            return list.SelectedItem != null ? list.SelectedItem : value;
        }

        private void list_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An empty list is drawn with index -1, and there is no item to paint.
            if (e.Index < 0)
                return;
            e.DrawBackground();
            mapColors c = (mapColors)((ListBox)sender).Items[e.Index];
            // The swatch is 20 pixels wide and inset 2 pixels, so it ends at 22; the text starts
            // at 26, leaving a 4-pixel gap.
            Rectangle swatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 4);
            paintSwatch(e.Graphics, swatch, c);
            e.Graphics.DrawString(c.ToString(), e.Font, new SolidBrush(e.ForeColor), e.Bounds.X + 26, e.Bounds.Y);
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value is mapColors)
                paintSwatch(e.Graphics, e.Bounds, (mapColors)e.Value);
        }

        /// <summary>
        /// Default and the transparent colours have no colour of their own and are left unfilled.
        /// </summary>
        private void paintSwatch(Graphics g, Rectangle r, mapColors c)
        {
            Color color = mapColorConvert.mapColorToColor(c);
            if (!color.IsEmpty && color.A > 0)
                g.FillRectangle(new SolidBrush(color), r);
            g.DrawRectangle(Pens.Black, r);
        }
    }
}
