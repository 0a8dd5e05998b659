/*
 * A field that draws its own text with a chosen alignment and sizes its height to the wrapped line
 * count. In subtitle mode it spans the container width, is not a tab stop, and shows its initial
 * text followed by the bound row's cell value. Otherwise it takes the mapfield width and shows the
 * cell value itself. setValue(row, …) moves the row-listener subscription to the new row so that
 * RowFieldChanging can refresh the text. updateContainerWidth resizes the field, its
 * PanelFieldManager parent and any SeparatorField siblings in the grandparent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class RichTextFieldGeneral : ControlContainer, ScreenFieldInterface, RowChangeListenerInterface
    {

        Size holdSize;
        /// <summary>
        /// initialText holds the configured value and is never null. resetField and subtitle rows
        /// build on it.
        /// </summary>
        string initialText;
        bool isSubtitle;

        private StringAlignment m_Allignment;


        public static RichTextFieldGeneral Create(Bravinix.ProjectObjectModel.mapField mapField, ScreenInterface bravinixScreen, int containerWidth, bool isSubtitle)
        {
            RichTextFieldGeneral rfield = new RichTextFieldGeneral(mapField, bravinixScreen, containerWidth, isSubtitle);
            return rfield;
        }

        private int initialHeight;


        public RichTextFieldGeneral(Bravinix.ProjectObjectModel.mapField mapField, ScreenInterface bravinixScreen, int containerWidth, bool isSubtitle)
            : base(bravinixScreen, containerWidth, mapField)
        {
            this.isSubtitle = isSubtitle;

            this.initialText = mapField.value;

            if ( initialText == null ) {
				initialText = string.Empty;
			}

            // Any other alignment value leaves TextAlign at its default of Near.
            if (mapField.align == mapAlign.left)
            {
                TextAlign = StringAlignment.Near;
            }
            else if (mapField.align == mapAlign.right)
            {
                TextAlign = StringAlignment.Far;
            }
            else if (mapField.align == mapAlign.center)
            {
                TextAlign = StringAlignment.Center;
            }
            this.Font = FontUtilities.setupFont(mapField);
            this.Text = initialText;
            if (isSubtitle)
			{
				Width = containerWidth;
				TabStop = false;
			}
			else
			{
				Width = mapfield.getWidth(containerWidth);
			}

            // initialHeight is captured after wrapping so that resetField can restore it.
            resizeForWrapping();
            initialHeight = Height;

        }

        /// <summary>
        /// Height is the wrapped line count times the measured text height plus padding at top and
        /// bottom. For example, a measured 15.6 is truncated to 15 before multiplying, so 3 lines
        /// with padding 2 give 49. Only the constructor calls this, so later text changes keep the
        /// height.
        /// </summary>
        private void resizeForWrapping()
        {
            int lines = StringUtility.Wrap(Text, Width, this);
            { 
                Graphics graphics = CreateGraphics();
                SizeF mSize = graphics.MeasureString(Text, Font);
                graphics.Dispose();
                Height = ((int)mSize.Height * lines) + (2 * MapGlobal.textPadding);
            }


        }
      
        /// <summary>
        /// Text is drawn in the client rectangle shifted right by the padding. Fonts of 12 points
        /// or more are scaled by 1.4 for resizeHeight_X, so 14 becomes 20 after rounding while 10
        /// stays 10. The brush and format are disposed after each paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics drawSurface = e.Graphics;
            RectangleF rectangle = ClientRectangle;
            rectangle.X += MapGlobal.textPadding;
            rectangle.Width -= MapGlobal.textPadding;
            float sz = Font.Size;
            if (sz >= 12f)
            {
                sz = sz * 1.4f;
            }
            FontUtilities.resizeHeight_X(System.Convert.ToInt32(System.Math.Round(sz)));
            System.Drawing.SolidBrush brush = new SolidBrush(ForeColor);
            StringFormat fMt = new StringFormat();
            fMt.Alignment = TextAlign;           

            drawSurface.DrawString(Text, Font, brush, rectangle, fMt);

            fMt.Dispose();
            brush.Dispose();
        }

        public override void setEditable(bool editable)
        {
        }

        /// <summary>
        /// For a subtitle with initial text "Customer:" and cell "Acme", the result is "Customer:
        /// Acme". A null row restores the initial text. A non-subtitle field keeps its text when
        /// the row is null.
        /// </summary>
        public override void setValue(BravinixDataRow row, bool resetRequired)
        {

            if (resetRequired) resetField();
            
            if (isSubtitle)
            {                
                if (row != null)
                {                    
                    this.Text = initialText + " " + row.getCellData(getDataField()).ToString();
                }
                else
                {
                    this.Text = initialText;
                }
            }
            else
            {               
                if (row != null)
                {                    
                    setValue(row.getCellData(getDataField()));
                } 
            }

            // Moving the listener from the old row to the new one keeps at most one row
            // subscription at a time.
            if (currentRow != row)
            {
                if (currentRow != null)
                {
                    currentRow.removeListener(this);
                }

                if (row != null)
                {
                    row.addListener(this);
                }

                currentRow = row;
            }
        }

        /// <summary>
        /// A null value is ignored. Invalidate is needed because the text is drawn only in OnPaint.
        /// </summary>
        public override void setValue(object value)
        {

            if (value != null)
            {
                this.Text = value.ToString();
                Invalidate();
            }            
        }

        public string getText()
        {
            return Text;
        }

        public override object getValue()
        {
            return Text;
        }

        /// <summary>
        /// Restores the initial text and height, and restores colours when a mapfield is present.
        /// </summary>
        public override void resetField()
        {
            this.Text = this.initialText;
            Height = initialHeight;
            if (mapfield != null) setColors(mapfield.getColors(), mapfield.getDefaultColors());
        }

        /// <summary>
        /// The foreground comes from the label colours and the background from the field colours.
        /// </summary>
        public override void setColors(mapColorsCType fieldColor, mapColorsCType labelColor)
        {
            this.ForeColor = mapColorConvert.mapColorToColor(labelColor.ForeColor);
            this.BackColor = mapColorConvert.mapColorToColor(fieldColor.BackColor);
        }

        public override void setForeColor(mapColors color)
        {
            this.ForeColor = mapColorConvert.mapColorToColor(color);
        }

        public override void setBackColor(mapColors color)
        {
            this.BackColor = mapColorConvert.mapColorToColor(color);
        }

        public override void setFocusColor(mapColors color)
        {
        }

        /// <summary>
        /// The field's own width follows the same subtitle rule as the constructor. The parent
        /// manager and separator lines are widened to match, and the height is not recomputed.
        /// </summary>
        public void updateContainerWidth(int width, int height)
        {
            containerWidth = width;

            if (isSubtitle)
            {
                Width = width;
            }
            else
            {
                Width = mapfield.getWidth(containerWidth);
            }

            Control parent = Parent;
            if (parent is PanelFieldManager)
            {
                parent.Width = width;
                Control parentsParent = parent.Parent;
                if (parentsParent is DataFieldManager)
                {
                    for (int i = 0; i < parentsParent.Controls.Count; i++)
                    {
                        Control control = parentsParent.Controls[i];
                        if (control is SeparatorField)
                        {
                            control.Width = width;
                        }
                    }
                }
            }
            Invalidate(); 
        }

        /// <summary>
        /// setChangeListener does nothing, so no change events come from this field.
        /// </summary>
        public override void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener)
        {
            if (holdSize != Size.Empty) base.Size = holdSize;
            mgr.Add(this);
            associatedManager = mgr;
            setChangeListener(changelistener);
        }

        public override void setChangeListener(EventHandler listener)
        {
        }

        public override void RowFieldChanging(BravinixDataRow row, string fieldChanged, RowChangeListeners.ListenTypes type)
        {
            setValue(row, false);
        }

        public override void RowFieldsChangesComplete(BravinixDataRow row)
        {
        }



        /// <summary>
        /// OnPaint reads TextAlign to align the drawn text.
        /// </summary>
        public StringAlignment TextAlign
        {
            get
            {
                return m_Allignment;
            }
            set
            {
                m_Allignment = value;
            }
        }
    }
}
