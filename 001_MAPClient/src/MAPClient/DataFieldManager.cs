/*
 * A panel that stacks screen fields vertically, with an optional subtitle strip and a one-pixel
 * black separator above a fields area. setSubTitle and addBravinixField each build their
 * PanelFieldManager lazily on first use, so the subtitle must be set first if the fields area is
 * to start below it. addBravinixField places each visible field at a running offset, lastY. layout
 * later re-stacks the visible fields from the top and returns the total height. setColors pushes a
 * color set down to both managers and repaints the panel's background.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class DataFieldManager : Panel
	{
		protected PanelFieldManager subTitleManager = null;
		protected PanelFieldManager fieldsManager = null;
		private ScreenFieldInterface subTitleField;
        private mapColorsCType colors = null;

        private TextTab tab;

        bool selected;

        /// <summary>
        /// Orientation handed to the fields PanelFieldManager; the bool constructor stores the
        /// inverse of its argument here.
        /// </summary>
        bool vert = true;

        public DataFieldManager()
		{
			AutoScroll = false;
        }

        public DataFieldManager(bool horiz)
        {
            vert = !horiz;
        }

        public PanelFieldManager FieldsManager
        {
            get { return fieldsManager; }
        }
        public void setTextTab(TextTab tab)
        {
            this.tab = tab;
		}
        public TextTab getTextTab()
        {
            return tab;
        }
        /// <summary>
        /// Does nothing when colors is null. Otherwise it applies a set built by the two-argument
        /// constructor from colors and a new empty set.
        /// </summary>
        public void setParentColors(mapColorsCType colors)
        {
            mapColorsCType emptyColor = new mapColorsCType();
            if (colors != null)
            {
                mapColorsCType mergedColors = new mapColorsCType(colors, emptyColor);
                setColors(mergedColors);
            }
        }
		/// <summary>
		/// The first call fixes the strip's height to this field's height and its width to the
		/// primary screen's working-area width. Later calls reuse the strip without resizing it,
		/// and only add the new field's contents.
		/// </summary>
		public void setSubTitle(ScreenFieldInterface subTitleField)
		{
			if (this.subTitleManager == null)
			{
                subTitleManager = new PanelFieldManager(true);
				this.Controls.Add(subTitleManager);
                subTitleManager.Left = 0;
   
                subTitleManager.Height = subTitleField.Height;
                subTitleManager.Width = Screen.PrimaryScreen.WorkingArea.Width;

                SeparatorField line = new SeparatorField();
                this.Controls.Add(line);
                line.Width = Screen.PrimaryScreen.WorkingArea.Width;
                line.Top = subTitleManager.Bottom;
                line.BackColor = Color.Black;
                line.ForeColor = Color.Black;
                line.Height = 1;
			}
			this.subTitleField = subTitleField;
            
           subTitleField.addFieldsToManager(subTitleManager, null, null);
		}
        public ScreenFieldInterface getSubtitleField()
        {
            return subTitleField;
        }
        public void addBravinixField(ScreenFieldInterface bravinixField, EventHandler OnFieldChanged, EventHandler OnFocusChanged)
		{
			// Size and position come from this panel's size at the moment the first field is
			// added, and later resizes are not applied to it. With a subtitle, it fills the space
			// below the subtitle strip; without one, it fills the whole height from the top.
			if (fieldsManager == null)
			{   
                if (bravinixField is BravinixDetailGrid)
                {
                    fieldsManager = new PanelFieldManager(vert);
                }
                else
                {
                    fieldsManager = new PanelFieldManager(vert);
                }

				this.Controls.Add(fieldsManager);
                fieldsManager.Height = 0;
                if (subTitleManager != null)
				{
					fieldsManager.Top = subTitleManager.Bottom;
					fieldsManager.Height = this.Height - subTitleManager.Bottom;
				}
				else
				{
					fieldsManager.Height = this.Height;
				}
				fieldsManager.Width = this.Width;
            }

            bravinixField.addFieldsToManager(fieldsManager, OnFieldChanged, OnFocusChanged);

            // Hidden fields take no space. Example: with padding 5 and visible fields 20 and 30
            // high, they are placed at 5 and 30, and lastY ends at 65.
            if (bravinixField.isControlVisible())
            {
                ((Control)bravinixField).Top = lastY;                
                lastY += (((Control)bravinixField).Height + MapGlobal.fieldPadding);
            }
		}
        public int lastY = MapGlobal.fieldPadding;

        public void setColors(mapColorsCType color)
        {
            colors = color;
            if (subTitleManager != null)
            {
                subTitleManager.setColors(color);
            }
            if (fieldsManager != null)
            {
                fieldsManager.setColors(color);
            }

            Invalidate();

        }
        /// <summary>
        /// With colors set, the whole client area is filled with the back color and base.OnPaint is
        /// skipped, so Paint handlers are not raised.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (colors != null)
            {
                e.Graphics.FillRectangle(new SolidBrush(mapColorConvert.mapColorToColor(colors.BackColor)), new Rectangle(0, 0, Width, Height));
            }
            else
                base.OnPaint(e);
        }


        public void setSelected(bool val)
        {
            selected = val;
        }

        public bool isSelected()
        {
            return selected;
        }

       /// <summary>
       /// Nested PanelFields are laid out before their height is read. Positions add the manager's
       /// AutoScrollPosition so the stacking holds when the fields area is scrolled. The return
       /// value is the stacked height plus one trailing padding, e.g. 65 for visible heights 20 and
       /// 30 with padding 5. With no fields manager, it returns the padding alone.
       /// </summary>
       public int layout()
	   {
		   SuspendLayout();
		   int yc = MapGlobal.fieldPadding;
		   if (fieldsManager != null)
		   {
			   foreach (Control c in fieldsManager.Controls)
               {
				   if (c is ScreenFieldInterface)
				   {
                       bool vis;
					   vis = ((ScreenFieldInterface)c).isControlVisible();
                       c.Visible = vis;
                       if (vis)
                       {
                           if (c is PanelField)
                           {
                               ((PanelField)c).layout();
                           }
                           c.Location = new Point(fieldsManager.AutoScrollPosition.X, yc + fieldsManager.AutoScrollPosition.Y);                           
                           yc = yc + c.Height + MapGlobal.fieldPadding;
                       }
				   }
               }
           }

            ResumeLayout();
            return yc;
        }
        /// <summary>
        /// Both managers are set to null, so the next setSubTitle or addBravinixField builds new
        /// ones. The old panels and the separator stay in this.Controls.
        /// </summary>
        public void clear()
        {
            if (fieldsManager!= null)
            {
                fieldsManager.Controls.Clear();
            }
            this.fieldsManager = null;
            if (subTitleManager != null)
            {
                subTitleManager.Controls.Clear();
            }
            this.subTitleManager = null;
        }
	}

}
