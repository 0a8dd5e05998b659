/*
 * Draws four small red square markers on a separate parent control, one at each corner of the
 * MapControl that has focus, and lets the user drag that control with the mouse. Assigning
 * FocusControl removes the handlers from the previous control, hooks location, size, parent and
 * mouse events on the new one, then positions the markers. Each move or resize converts the
 * control's position into the marker parent's coordinates. A marker is hidden when its corner
 * falls outside the vertical span of the nearest enclosing container. A left-button move past a
 * small threshold from the last mouse-down point starts a drag-and-drop operation.
 */
using Infragistics.Win.UltraWinGrid;
using System;
using System.Drawing;
using System.Windows.Forms;
using Wizard.UI;
using Wizard.Controls;
using System.Management;
using Bravinix.Config;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    public class OutlineControl
    {
        Label lblTopLeft;
        Label lblTopRight;
        Label lblBotRight;
        Label lblBotLeft;
        Control labelParent;
        /// <summary>
        /// Wraps the dragged MapControl as the data object passed to DoDragDrop, so drop targets
        /// can get the control back through its fc field.
        /// </summary>
        public class DragDropContainer
        {
            public MapControl fc;
            public DragDropContainer(MapControl f)
            {
                fc = f;
            }
        }

        /// <summary>
        /// Every marker starts hidden at a placeholder position. Its real position is set only once
        /// a control is assigned to FocusControl.
        /// </summary>
        public OutlineControl(MapEditPanel panel, Control labelParent)
        {
            this.labelParent = labelParent;

            lblTopLeft = new Label();
            lblTopRight = new Label();
            lblBotRight = new Label();
            lblBotLeft = new Label();

            lblTopLeft.BackColor = Color.Red;
            lblTopLeft.Location = new Point(0, 0);
            lblTopLeft.Visible = false;
            lblTopLeft.Size = new System.Drawing.Size(6, 6);

            lblTopRight.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblTopRight.BackColor = Color.Red;
            lblTopRight.Location = new Point(94, 0);
            lblTopRight.Visible = false;
            lblTopRight.Size = new System.Drawing.Size(6, 6);

            lblBotRight.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblBotRight.BackColor = Color.Red;
            lblBotRight.Location = new Point(94, 94);
            lblBotRight.Visible = false;
            lblBotRight.Size = new System.Drawing.Size(6, 6);

            lblBotLeft.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblBotLeft.BackColor = Color.Red;
            lblBotLeft.Location = new Point(0, 94);
            lblBotLeft.Visible = false;
            lblBotLeft.Size = new System.Drawing.Size(6, 6);

            mapEditPanel = panel;

            labelParent.Controls.Add(lblTopLeft);
            labelParent.Controls.Add(lblTopRight);
            labelParent.Controls.Add(lblBotRight);
            labelParent.Controls.Add(lblBotLeft);


        }

        /// <summary>
        /// Write-only. It changes all four markers at once, but later repositioning can hide single
        /// corners again through moveCorner.
        /// </summary>
        public bool Visible
        {
            set
            {
                lblTopLeft.Visible = value;
                lblTopRight.Visible = value;
                lblBotRight.Visible = value;
                lblBotLeft.Visible = value;
            }
        }


        /// <summary>
        /// When the focused control is moved to another parent, it stops being tracked, and unlink
        /// hides the markers.
        /// </summary>
        void OutlineControl_ParentChanged(object sender, EventArgs e)
        {
            unlink();
        }

        MapControl focusControl;
        MapEditPanel mapEditPanel;
        /// <summary>
        /// Assigning null unlinks the old control and leaves the markers hidden. Exceptions raised
        /// while unlinking are swallowed so the new assignment still goes through.
        /// </summary>
        public MapControl FocusControl
        {
            get
            {
                return focusControl;
            }
            set
            {
                if (focusControl != null)
                {
                    try
                    {
                        unlink();  // get rid of old handlers.
                    }
                    catch (Exception) { }
                 }

                focusControl = value;
                if (focusControl == null) return;

                focusControl.LocationChanged += new EventHandler(focusControl_LocationChanged);

                focusControl.MouseDown += new MouseEventHandler(OutlineControl_MouseDown);
                focusControl.MouseMove += new MouseEventHandler(OutlineControl_MouseMove);

                focusControl.SizeChanged += new EventHandler(focusControl_SizeChanged);

                focusControl.ParentChanged += new EventHandler(OutlineControl_ParentChanged);

                focusControl_LocationChanged(null, null);
                // Capturing the mouse keeps MouseMove events coming to the control.
                // OutlineControl_MouseMove releases the capture once the pointer leaves the client
                // area.
                focusControl.Capture = true;
                lblTopLeft.Visible = true;
                lblTopRight.Visible = true;
                lblBotRight.Visible = true;
                lblBotLeft.Visible = true;
                lblTopLeft.BringToFront();
                lblTopRight.BringToFront();
                lblBotRight.BringToFront();
                lblBotLeft.BringToFront();
                // The markers were just forced visible, so positioning them again lets moveCorner
                // hide any corner that lies outside the enclosing container.
                focusControl_LocationChanged(focusControl, null);
            }
        }

        /// <summary>
        /// Removing a newly created delegate works because delegates compare equal when they have
        /// the same target and method. The handlers detach, tracking stops and every marker is
        /// hidden.
        /// </summary>
        private void unlink()
        {
            if (focusControl != null)
            {
                try
                {
                    focusControl.LocationChanged -= new EventHandler(focusControl_LocationChanged);
                    focusControl.MouseDown -= new MouseEventHandler(OutlineControl_MouseDown);
                    focusControl.MouseMove -= new MouseEventHandler(OutlineControl_MouseMove);
                    focusControl.ParentChanged -= new EventHandler(OutlineControl_ParentChanged);
                    focusControl.SizeChanged -= new EventHandler(focusControl_SizeChanged);
                    focusControl = null;
                    lblTopLeft.Visible = false;
                    lblTopRight.Visible = false;
                    lblBotRight.Visible = false;
                    lblBotLeft.Visible = false;
                }
                catch (Exception) { }

            }
        }

        void focusControl_SizeChanged(object sender, EventArgs e)
        {
            focusControl_LocationChanged(sender, e);
        }
        /// <summary>
        /// Converts the location from the parent's client coordinates to screen coordinates and
        /// then to labelParent's coordinates, so the markers line up even when they sit in another
        /// container. For a 100x40 control, the marker offsets are (0,0), (94,0), (94,34) and
        /// (0,34), which puts each 6-pixel square inside a corner.
        /// </summary>
        void focusControl_LocationChanged(object sender, EventArgs e)
        {
            if (focusControl == null) return;

            Point focusControlLoc = focusControl.Location;
            Point focusControlInScreenLoc = focusControl.Parent.PointToScreen(focusControlLoc);
            Point focusControlInParentsLoc = labelParent.PointToClient(focusControlInScreenLoc);

            Size focusControlSize = focusControl.Size;

            moveCorner(lblTopLeft, focusControlInParentsLoc, 0, 0);
            moveCorner(lblTopRight, focusControlInParentsLoc, focusControlSize.Width - 6, 0);
            moveCorner(lblBotRight, focusControlInParentsLoc,
                focusControlSize.Width - 6, focusControlSize.Height - 6);
            moveCorner(lblBotLeft, focusControlInParentsLoc, 0, focusControlSize.Height - 6);
        }

        /// <summary>
        /// Walks up from the focused control, itself included, to the nearest MapTabFieldsControl,
        /// MapOptionControl or Panel. If there is none, or it has no parent, the marker is left
        /// unchanged. Only the vertical position is checked. Example: container at screen Y 200
        /// with height 300, control at Y 480 with height 40. The top corners (480) are shown; the
        /// bottom corners (514) are hidden.
        /// </summary>
        private void moveCorner(Label lbl, Point focusControl_in_parent_loc, int x, int y)
        {
            Control c = focusControl;
            while (c != null && !(c is MapTabFieldsControl || c is MapOptionControl || c is Panel))
            {
                c = c.Parent;
                if (c == null)
                {
                    return; //this shouldnt happen
                }
            }

            if (c.Parent == null)
            {
                return; //this again shousdnt happen
            }

            Point subTitlePoint = c.Parent.PointToScreen(c.Location);

            Point focusPoint = focusControl.Parent.PointToScreen(focusControl.Location);
            if (focusPoint.Y + y >= subTitlePoint.Y && focusPoint.Y + y < subTitlePoint.Y + c.Height)
            {
                lbl.Location = new Point(focusControl_in_parent_loc.X + x,
                    focusControl_in_parent_loc.Y + y);
                lbl.Visible = true;
            }
            else
            {
                lbl.Visible = false;
            }
        }

        /// <summary>
        /// Leaving the client area releases the capture. A locked panel, a button other than left,
        /// or a subtitle or tab control prevents a drag.
        /// </summary>
        void OutlineControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (!focusControl.ClientRectangle.Contains(e.X, e.Y))
                {
                    focusControl.Capture = false;
                    return;
                }

                if (mapEditPanel.isLocked)
                {
                    return;
                }
                // Allow dragging to start
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    if (focusControl is MapSubTitleControl || focusControl is MapTabControl)
                        return;  // for now, don't allow subtitles to be dragged by user
                    focusControl.Cursor = Cursors.Hand;
                    Point p = new System.Drawing.Point(e.X, e.Y);
                    if (lastMouseDownPointSet)
                    {
                        // Example: mouse-down at (50,20) with a system drag size of 4x4 gives a
                        // rectangle covering X 48..55 and Y 18..25, so a move to (56,20) starts
                        // the drag.
                        Rectangle dragRect = new Rectangle(lastMouseDownPoint, new System.Drawing.Size(8, 8));
                        dragRect.X -= (SystemInformation.DragSize.Width / 2);
                        dragRect.Y -= (SystemInformation.DragSize.Height / 2);

                        System.Windows.Forms.DragDropEffects de = System.Windows.Forms.DragDropEffects.None;
                        if (!dragRect.Contains(p))
                        {
                            de = focusControl.DoDragDrop(new DragDropContainer(focusControl), System.Windows.Forms.DragDropEffects.All);
                        }
                        // This branch also runs when the pointer stayed inside the threshold,
                        // because de keeps its None value.
                        if (de == System.Windows.Forms.DragDropEffects.None)
                        {
                            focusControl.BorderStyle = BorderStyle.None;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// The point is in the focused control's client coordinates. Nothing here clears
        /// lastMouseDownPointSet, so later drags compare against the most recent press.
        /// </summary>
        Point lastMouseDownPoint;
        bool lastMouseDownPointSet = false;

        /// <summary>
        /// Records the press point used as the drag threshold origin, and captures the mouse again
        /// so the moves that follow keep reaching this control.
        /// </summary>
        void OutlineControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            lastMouseDownPoint = new System.Drawing.Point(e.X, e.Y);
            lastMouseDownPointSet = true;
            focusControl.Capture = true;
        }

    }
}
