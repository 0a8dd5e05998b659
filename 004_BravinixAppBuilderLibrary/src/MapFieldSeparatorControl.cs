/*
 * Map control that draws an etched horizontal line as a separator for a map field. The mapField
 * given to the constructor supplies the back and fore colours, which ParentColorsChanged applies
 * again. GetMapObject returns that field, and GetMapObjectParent returns its mParent. A delete
 * comes from the context menu item or from a previewed Delete key. It is passed up to the nearest
 * MapTabFieldsControl, one or two levels above, with the field as the argument. Drag-enter accepts
 * only explorer bar items, as a move.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;


using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
	/// <summary>
	/// Separator line shown between fields on a map.
	/// </summary>
	public class MapFieldSeparatorControl : MapControl
	{
        /// <summary>
        /// Set by the field constructor or by mapFieldObject. ParentColorsChanged,
        /// GetMapObjectParent and the colour setup read its members, so it must be set before they
        /// are called.
        /// </summary>
        private mapField _mapField;

		#region controls && declares && constructors...

		#region constructors...


		public MapFieldSeparatorControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary>
		/// Chaining to this() creates the etched line and the menu before the field's colours are
		/// applied.
		/// </summary>
		public MapFieldSeparatorControl(mapField mapFieldPar) : this()
		{
            
            if (mapFieldPar != null)
            {
                this._mapField = mapFieldPar;
                // Map colours are converted to System.Drawing colours; the same two assignments
                // run again in ParentColorsChanged.
                this.BackColor = mapColorConvert.mapColorToColor(this._mapField.BackColor);
                this.ForeColor = mapColorConvert.mapColorToColor(this._mapField.ForeColor);

      
            }
		}
		#endregion


		#region menu...


		#endregion

		#region controls...

		#endregion

		#region declares...
		#endregion
		#endregion
		#region init...
		/// <summary>
		/// Nothing to prepare here; the field is applied in the constructor.
		/// </summary>
		public override void Init()
		{
        }
		#endregion

		#region AppBuilder event handling...
        protected override Boolean ProcessKeyPreview(ref Message m)
        {

            // KeyCode strips the modifier bits, so Shift+Delete or Ctrl+Delete also delete the
            // field. Only the key-down message counts, and the message is still passed on to the
            // base afterwards.
            KeyEventArgs ke = new KeyEventArgs((Keys)((int)m.WParam | (int)ModifierKeys));
            
            if (m.Msg == 0x0100 && ke.KeyCode == Keys.Delete)
            {
                DeleteField_Click(this, null);

            }
            return base.ProcessKeyPreview(ref m);
        }
       
       
		/// <summary>
		/// re-applies the field's colors when the parent's colors change
		/// </summary>
		/// <param name="guiMapObject"></param>
        public override void ParentColorsChanged(mapGuiObject guiMapObject)
        {
            // The colours come from this control's own field, not from guiMapObject, so a parent
            // colour change puts the field's own colours back.
            this.BackColor = mapColorConvert.mapColorToColor(this._mapField.BackColor);
            this.ForeColor = mapColorConvert.mapColorToColor(this._mapField.ForeColor);
        }
       
       private void MapFieldSeparatorControl_MouseEnter(object sender, EventArgs e)
       {
       }
       private void MapFieldSeparatorControl_MouseLeave(object sender, EventArgs e)
       {
       }
       private void PassThrough_Click(object sender, EventArgs e)
       {
           this.OnClick(e);
       }
       private void PassThrough_MouseDown(object sender, MouseEventArgs e)
       {
           // Wired to the etched line's MouseDown. The line fills the control, so without this,
           // presses on it would not reach handlers on the separator.
           this.OnMouseDown(e);
       }
		
       #endregion

		#region IF2 event handling...
		#endregion

		#region data events...
		#endregion

		#region source event handling... 

		public override mapObject GetMapObject()
		{
			return this._mapField;
		}

        public override mapObject GetMapObjectParent()
        {
            return this._mapField.mParent;
        }

		#endregion

		#region drag to menus support...


		//accepts an explorer bar item being dragged over this control as a move,
		//anything else is rejected
		private void MapFieldSeparatorControl_DragEnter(object sender, DragEventArgs e)
		{
                object o;

                // The as-cast gives null for any other payload, which leads to the rejecting
                // branch below.
                o = e.Data.GetData(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem;
 
                if (o != null)
                {
                    // Move is the only effect offered, and only for explorer bar items.
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    //reject the event
                    e.Effect = DragDropEffects.None;
                    return;
                }
		}


		private void MapFieldSeparatorControl_DragLeave(object sender, EventArgs e)
		{

		}

		private void MapFieldSeparatorControl_DragOver(object sender, DragEventArgs e)
		{
		}

		#endregion

		#region public functions...
        public mapField mapFieldObject
        {
            get
            {
                return this._mapField;
            }
            set
            {
                this._mapField = value;
            }
        }
        /// <summary>
        /// Only the width follows the layout; the height keeps the value of 10 set in
        /// InitializeComponent.
        /// </summary>
        public override void layout(int w,int h)
        {
            this.Width = w;
        }
		#endregion

		#region private functions..

        /// <summary>
        /// Looks for a MapTabFieldsControl as the parent or the grandparent and calls its
        /// DeleteField_Click with this control and its map field. With no parent, nothing happens.
        /// With no such ancestor, a message box is shown instead. Any exception is sent to
        /// ErrorHandler rather than thrown.
        /// </summary>
        private void DeleteField_Click(object sender, EventArgs e)
        {
            try
            {
                Control parentControl = this.Parent;

                if (parentControl != null)
                {
                  if (this.Parent is MapTabFieldsControl)
                  {
                    parentControl = this.Parent;
                  }
                  else if (this.Parent.Parent is MapTabFieldsControl)
                  {
                    parentControl = this.Parent.Parent;
                  }
                  else
                  {
                    MessageBox.Show("unable to delete ");
                    return;
                  }
                  MapTabFieldsControl cParent = (MapTabFieldsControl)parentControl;
                    cParent.DeleteField_Click(this, GetMapObject());
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
		#endregion
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.etchedLine1 = new Wizard.Controls.EtchedLine();
			this.MapFieldSeparatorControl_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.DeleteField = new System.Windows.Forms.ToolStripMenuItem();
			this.RefreshField = new System.Windows.Forms.ToolStripMenuItem();
			this.MapFieldSeparatorControl_ContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// etchedLine1
			// 
			this.etchedLine1.BackColor = System.Drawing.Color.Transparent;
			this.etchedLine1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.etchedLine1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.etchedLine1.Edge = Wizard.Controls.EtchEdge.Raised;
			this.etchedLine1.Location = new System.Drawing.Point(3, 3);
			this.etchedLine1.Name = "etchedLine1";
			this.etchedLine1.Size = new System.Drawing.Size(282, 4);
			this.etchedLine1.TabIndex = 0;
			this.etchedLine1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PassThrough_MouseDown);
			// 
			// MapFieldSeparatorControl_ContextMenu
			// 
			this.MapFieldSeparatorControl_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeleteField,
            this.RefreshField});
			this.MapFieldSeparatorControl_ContextMenu.Name = "MapFieldTextBoxControl_ContextMenu";
			this.MapFieldSeparatorControl_ContextMenu.Size = new System.Drawing.Size(138, 48);
			// 
			// DeleteField
			// 
			this.DeleteField.Image = global::Bravinix.AppBuilder.Library.Pictures.remove;
			this.DeleteField.Name = "DeleteField";
			this.DeleteField.Size = new System.Drawing.Size(137, 22);
			this.DeleteField.Text = "Delete Field";
			this.DeleteField.Click += new System.EventHandler(this.DeleteField_Click);
			// 
			// MapFieldSeparatorControl
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.ContextMenuStrip = this.MapFieldSeparatorControl_ContextMenu;
			this.Controls.Add(this.etchedLine1);
			this.Name = "MapFieldSeparatorControl";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(288, 10);
			this.MouseLeave += new System.EventHandler(this.MapFieldSeparatorControl_MouseLeave);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.MapFieldSeparatorControl_DragOver);
			this.DragLeave += new System.EventHandler(this.MapFieldSeparatorControl_DragLeave);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MapFieldSeparatorControl_DragEnter);
			this.MouseEnter += new System.EventHandler(this.MapFieldSeparatorControl_MouseEnter);
			this.MapFieldSeparatorControl_ContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        private IContainer components;
        /// <summary>
        /// Docked to fill inside the 3-pixel padding, so it covers the whole control except a
        /// 3-pixel margin; its mouse-down is forwarded to the separator.
        /// </summary>
        private Wizard.Controls.EtchedLine etchedLine1;
        private ContextMenuStrip MapFieldSeparatorControl_ContextMenu;
        /// <summary>
        /// Its Click runs DeleteField_Click, the same path as the Delete key.
        /// </summary>
        private ToolStripMenuItem DeleteField;
        private ToolStripMenuItem RefreshField;
	}
}
