/*
 * Shows a preview cell of a grid column: a label inset by one pixel fills the cell and shows the
 * text, and OnPaint draws border lines in the one-pixel ring left around it. The borders come from
 * the column's settings. Text, font and colour setters go to the label, so callers can style the
 * cell as one control. The label's mouse-down is raised again on the cell. Which borders are drawn
 * depends on the parent grid's layout and, for detail cells, on the column's focus border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
  /// <summary>
  /// Preview cell of a map grid column.
  /// </summary>
  public class GridCell : Control
  {
    /// <summary>
    /// Column whose border colour, border flags, parent layout and text alignment are read on every
    /// paint.
    /// </summary>
    mapColumn mapcolumn;
    Label lbl;
    /// <summary>
    /// True makes OnPaint use cellborderfocus; false makes it use cellborder.
    /// </summary>
    bool isDetail;

    //the control covers the cell 
    public GridCell(mapColumn mapcolumn, bool isDetail)
    {
      this.isDetail = isDetail;
      this.mapcolumn = mapcolumn;

      this.lbl = new System.Windows.Forms.Label();
      // The one-pixel offset, together with the minus-two size in GridCell_SizeChanged, keeps the
      // label off the outer pixel ring where OnPaint draws the borders.
      this.lbl.Location = new Point(1, 1);

      Controls.Add(lbl);

      SizeChanged += new EventHandler(GridCell_SizeChanged);
      // The label covers almost the whole cell, so mouse-down is passed on; without this, handlers
      // attached to the cell would not see presses on the label.
      lbl.MouseDown += new MouseEventHandler(lbl_MouseDown);
    }

   #region label event handling  

    private void lbl_Click(object sender, EventArgs e)
    {
        OnClick(e);
    }

    private void lbl_MouseDown(object sender, MouseEventArgs e)
    {
        OnMouseDown(e);
    }

    private void GridCell_SizeChanged(object sender, EventArgs e)
    {
       
      // Worked example: a 100x20 cell gets a 98x18 label at (1,1).
      lbl.Size = new Size(this.Size.Width -  2, this.Size.Height - 2);
    }
    #endregion

    #region controls properties...
    public override String Text
    {
      get{
        // The text is kept only on the label; the base control's Text is never set.
        return lbl.Text;
      }
      set{
        lbl.Text = value;
      }
    }
    public override Font Font{
        get{
          return base.Font;
        }
      set{
        lbl.Font = value;
        base.Font = value;
      }
    }
    public override Color ForeColor{
        get{
            return base.ForeColor;
        }
        set{
            lbl.ForeColor = value;
            base.ForeColor=value;
        }
    }
    public override Color BackColor{
        get{
            return base.BackColor;
        }
        set{
            lbl.BackColor = value;
            base.BackColor=value;
        }
    }
    
    #endregion
  

    protected override void OnPaint(PaintEventArgs e)
    {
     // These are the last pixel indexes: for a 100x20 cell, lines are drawn at x=99 and y=19, the
     // right and bottom edges inside the client area.
     int height = this.Height - 1;
     int width = this.Width - 1;

      Color borderColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(this.mapcolumn.BorderColor);

      Pen borderPen = new Pen(borderColor);
      mapCellBorder cellBorder = isDetail ? this.mapcolumn.cellborderfocus : this.mapcolumn.cellborder;

      // custom border
      if (mapcolumn.parent.layout == mapGridLayout.Custom && mapcolumn.parent.vertcellborder)
      {
        // For a Custom layout with vertical cell borders, the left, bottom and right edges are
        // drawn, but no top edge.
        e.Graphics.DrawLine(borderPen, 0, 0, 0, height);
        e.Graphics.DrawLine(borderPen, 0, height, width, height);
        e.Graphics.DrawLine(borderPen, width, 0, width, height);
      }
      // vertical or custom
      else if (mapcolumn.parent.layout != mapGridLayout.Custom || mapcolumn.parent.vertcellborder)
      {                    
        // The first branch already takes Custom with vertcellborder, so this branch runs only for
        // layouts other than Custom. Lines are drawn only for Vertical with a border object; every
        // other case draws nothing.
        if (mapcolumn.parent.layout == mapGridLayout.Vertical && cellBorder != null)
        {
          if (cellBorder.topborder)
            e.Graphics.DrawLine(borderPen, 0, 0, width, 0);
          if (cellBorder.bottomborder)
            e.Graphics.DrawLine(borderPen,0,height,width,height);
          if(cellBorder.leftborder)
            e.Graphics.DrawLine(borderPen,0,0,0,height);
          if(cellBorder.rightborder)
            e.Graphics.DrawLine(borderPen, width, 0, width, height);
        }  
      }
          
      // Alignment is applied again on every paint, so a change to textalign shows at the next
      // repaint. Any value other than center or right falls back to left.
      if (mapcolumn.textalign == mapAlign.center)
        lbl.TextAlign = ContentAlignment.MiddleCenter;
      else if (mapcolumn.textalign == mapAlign.right)
        lbl.TextAlign = ContentAlignment.MiddleRight;
      else 
        lbl.TextAlign = ContentAlignment.MiddleLeft;
    }
  }
}
