/*
 * Shows a mapped field's value as a label rather than an editable input. The constructor registers
 * the label as the base class's data control and hides the caption. layout then fills the label
 * with the field's resource string and sizes the label and this control to a width computed by the
 * field, with the caption width collapsed to zero. getSampleText supplies fallback text when that
 * string is empty.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Bravinix.DBMetadata;
using Infragistics.Win.UltraWinGrid;

namespace Bravinix.AppBuilder.Library
{
    public class MapFieldLabelControl : FieldControl
    {
        ///<summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null; 
        protected Infragistics.Win.Misc.UltraLabel lblData;

        protected override void Dispose(bool disposing )
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
                
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.lblData = new Infragistics.Win.Misc.UltraLabel();
            this.SuspendLayout();
            // 
            // mapLabel
            // 
            this.mapLabel.Location = new System.Drawing.Point(1, 0);
            this.mapLabel.Size = new System.Drawing.Size(419, 20);
            // 
            // lblData
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BorderColor = System.Drawing.Color.Black;
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.lblData.Appearance = appearance1;
            this.lblData.Location = new System.Drawing.Point(0, 0);
            this.lblData.Margin = new System.Windows.Forms.Padding(2);
            this.lblData.Name = "lblData";
            this.lblData.Size = new System.Drawing.Size(195, 18);
            this.lblData.TabIndex = 5;
            this.lblData.Text = "<sample text>";
            // 
            // MapFieldLabelControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.Controls.Add(this.lblData);
            this.Name = "MapFieldLabelControl";
            this.Controls.SetChildIndex(this.lblData, 0);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(428, 25);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public MapFieldLabelControl()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
            // Register the mapobject and mapdata controls.
            MapDataControl = lblData;
            // Both the control and its appearance are registered so the base class can restyle the
            // label.
            MapDataControlAppearance = lblData.Appearance;

            // The caption is hidden here, and layout also sets its width to zero, so only the data
            // label takes space.
            mapLabel.Visible = false;
            this.Resize += new EventHandler(MapFieldLabelControl_Resize);
        }

        void MapFieldLabelControl_Resize(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Runs the parameterless constructor first so the label exists before setup binds the
        /// field.
        /// </summary>
        public MapFieldLabelControl(mapField mapFieldPar)
            : this()
        {
            setup(mapFieldPar);
        }

        /// <summary>
        /// Applies the colour both to the registered appearance and to the label's own appearance.
        /// </summary>
        public override Color mapDataControlBackColor
        {
            set
            {
                if (MapDataControlAppearance != null)
                    MapDataControlAppearance.BackColor = value;
                if (lblData != null)
                    lblData.Appearance.BackColor = value;
            }
        }

        public override void layout(int reqwidth, int reqheight) 
        {
            // Width will be what is requested
            this.Width = reqwidth;

            // With no bound field, only the width changes.
            if ((_mapField != null)  )
            {
                string resstr = _mapField.getResourceString(_mapField.value);

                // Assign response string to control
                mapDataControl.Text = resstr;
                // Place field control accordingly
                if (_mapField.mParent.mParent is mapHeader || _mapField.mParent.mParent is mapField)
                {
                    // Inside a header or a nested field, the width comes from calcwidth with the
                    // requested width and 70 as arguments.
                    int wd = _mapField.calcwidth(reqwidth,70);
                    
                    mapDataControl.Width = wd;

                    // Always insert at beginning of header. 
                    mapDataControl.Left = 0;

                    mapLabel.Width = 0;

                    this.Width = wd;
                    this.Height = mapDataControl.Height;

                    // A missing, empty or "0" stored width is replaced with the computed one, so
                    // later layouts see a stored width.
                    if (_mapField.width == null || _mapField.width == "" || _mapField.width == "0")
                        _mapField.width = wd.ToString();
                }
                else
                {
                    // Elsewhere the width comes from the parent's width and this control's current
                    // width, which was just set to reqwidth; Parent must be non-null here.
                    mapDataControl.Width = _mapField.calcwidth(this.Parent.Width,this.Width);
                    mapDataControl.Left = 0;
                    mapLabel.Width = 0;
                    this.Width = mapDataControl.Width;

                    // Height follows the data label, so repeated layouts keep it stable.
                    this.Height = mapDataControl.Height;

                    
                }

                lblData.Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                
            }
		}


        /// <summary>
        /// Returns the resource string when it is non-empty. Otherwise only a field in a mapFields
        /// list under a mapHeader that is not inside a mapGrid gets a sample: the name of the node
        /// four levels up, cast to mapOption.
        /// </summary>
        protected override string getSampleText()
        {
            string resstr = _mapField.getResourceString(_mapField.value);

            if ((resstr != null) && (resstr != ""))
                return resstr;


            string retval;
            
            // only header fields need to show a sample text
            if (_mapField.mParent is mapFields && _mapField.mParent.mParent is mapHeader 
                && !(_mapField.mParent.mParent.mParent is mapGrid) )
            {
                // If that node is not a mapOption or is null, the exception is caught and yields
                // an empty string.
                try
                {
                    retval = ((mapOption)(object)(_mapField.mParent.mParent.mParent.mParent)).name;
                }
                catch (System.Exception)
                { 
                    retval = "";
                }
            }
            else
                return "";


            return retval;
        }
    }
}
