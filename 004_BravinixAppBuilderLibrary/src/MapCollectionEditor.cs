/*
 * Adapts project-model objects for editing in a property grid and in a designer surface. A generic
 * collection editor creates new project-model items, links each to the object being edited, and
 * wraps it in a property class that the grid displays. Two such wrapper classes forward their
 * properties to a synch rule or a cell border. A type converter builds the show-if choice list
 * from an enum, a dialog form edits and checks a database connection string, and a field control
 * lays out a multi-line note or HTML field from the field's line count, font size and title.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Bravinix.ProjectObjectModel;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Data;
using System.Data.Common;
using Bravinix.DBMetadata;


namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Collection editor whose list entries are ITEMPROPERTY wrappers around ITEM model objects, so
    /// the grid edits the wrapper's attributed properties and not the raw model object.
    /// </summary>
    public class MapCollectionEditor<ITEMPROPERTY, ITEM, PARENTITEMPROPERTY> : CollectionEditor  
        where ITEMPROPERTY : IMapPropertyInterface, new()
        where ITEM : mapObject,new() 
        where PARENTITEMPROPERTY : IMapCollectionContainerPropertyInterface
    {

        /// <summary>
        /// Item type passed to the base editor; it is kept here but not read again in this class.
        /// </summary>
        private Type m_type;
        public MapCollectionEditor(Type type)            
            : base(type)
        {
           m_type = type;
        }

        /// <summary>
        /// The editor's add button offers exactly one choice, the wrapper type, so each new entry
        /// goes through CreateInstance below.
        /// </summary>
        protected override Type[] CreateNewItemTypes()
        {
            Type [] returnType = new Type[1];
            returnType[0] = typeof(ITEMPROPERTY);
            return returnType;
        }

        /// <summary>
        /// Builds the model item first and then wraps it, because the wrapper only forwards to the
        /// item handed to it through setProperty.
        /// </summary>
        protected override object CreateInstance(Type type)
        {
            ITEM item = new ITEM();


            // The parent reference is set only when the object being edited is itself a wrapper;
            // otherwise the new item keeps whatever parent its constructor gave it.
            if (Context.Instance != null && (Context.Instance is IMapPropertyInterface ))
            {
                item.setParentReferences(((IMapPropertyInterface)Context.Instance).GetMapObject(),item.mParent.project);
            }    

            ITEMPROPERTY itemProperty = new ITEMPROPERTY();
           
            itemProperty.setProperty(item);
            return itemProperty;
        }


        protected override Type CreateCollectionItemType()
        {
            return typeof(ITEMPROPERTY);
        }

        /// <summary>
        /// Adds nothing to the base behaviour and passes the call straight through.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return base.EditValue(context, provider, value);
        }
    }

    /// <summary>
    /// Grid wrapper for a synch rule, shown in its parent's grid as an expandable entry whose text
    /// is the rule name.
    /// </summary>
    [TypeConverter(typeof(MapExpandableObjectConverter<MapSynchRuleProperty>))]
    [DefaultProperty("Synch Rule")]
    public class MapSynchRuleProperty:IMapCollectionContainerPropertyInterface
    {
        /// <summary>
        /// Stays null after the parameterless constructor until setProperty or the setter supplies
        /// a rule, and the members below that read it rely on that.
        /// </summary>
        private mapOptionSynchRule _mapSynchRule = null;
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public mapOptionSynchRule MapSynchRule
        {
            get { return _mapSynchRule; }
            set { _mapSynchRule = value; }
        }
        
        public MapSynchRuleProperty()
        {

        }

        public MapSynchRuleProperty(mapOptionSynchRule mapRule)
        {
            _mapSynchRule = mapRule;
        }

        /// <summary>
        /// The cast throws InvalidCastException if the editor hands in any other kind of model
        /// object.
        /// </summary>
        public void setProperty(mapObject obj)
        {
            _mapSynchRule = (mapOptionSynchRule)obj;
        }

        [DisplayName("Synch Rule Name")]
        [DefaultValue("[Select One]")]
        [Editor(typeof(MapSynchListConverter), typeof(UITypeEditor))]
        [Category("General")]
        [Description("Set the Synch Rule")]
        [ReadOnly(false)]
        public string SynchRule
        {
            get { return _mapSynchRule.rulename; }
            set { _mapSynchRule.rulename = value; }

        }

        /// <summary>
        /// The collection editor lists entries by ToString, so each entry appears under its rule
        /// name.
        /// </summary>
        public override string ToString()
        {
           return _mapSynchRule.rulename;        
        }

        /// <summary>
        /// No property of this wrapper is ever hidden.
        /// </summary>
        public bool isPropertyHidden(System.Reflection.PropertyInfo Field)
        {
            return false;
        }
        

        /// <summary>
        /// The type argument is ignored; the result is always the parent of the wrapped rule.
        /// </summary>
        public Bravinix.ProjectObjectModel.mapObject GetMapParentObject(Type type)
        {

            return GetMapObject().mParent;
        }

        public Bravinix.ProjectObjectModel.mapObject GetMapObject()
        {
            return _mapSynchRule;
        }

        public IMapPropertyInterface GetMapProperty()
        {
            return this;
        }

        public string GetMapObjectDescription()
        {
            return this._mapSynchRule.ToString();
        }
    }

    /// <summary>
    /// Grid wrapper that exposes the four border flags of a cell border as check-style properties.
    /// It has no parameterless constructor, so it cannot be the ITEMPROPERTY argument of
    /// MapCollectionEditor, which requires new().
    /// </summary>
    public class MapCellBorderProperty : IMapPropertyInterface
    {
        private mapCellBorder _mapCellBorder = null;

        public void setProperty(mapObject obj)
        {
            _mapCellBorder = (mapCellBorder)obj;
        }

        /// <summary>
        /// A null argument is replaced with a fresh border, so the property getters have an object
        /// to read after construction.
        /// </summary>
        public MapCellBorderProperty(mapCellBorder mapCellBorder)
        {
            if (mapCellBorder != null)
            {
                _mapCellBorder = mapCellBorder;
            }
            else
            {
                _mapCellBorder = new mapCellBorder();
            }
        }
        [ReadOnly(false)]
        [Description("Set Show Left Border.")]
        [Category("Behavior")]        
        [DisplayName("Show Left Border")]
        public bool showleftborder
        {
            get { return _mapCellBorder.leftborder; }
            set { _mapCellBorder.leftborder = value; }
        }

        [Description("Set Show Right Border.")]
        [ReadOnly(false)]
        [Category("Behavior")]        
        [DisplayName("Show Right Border")]
        public bool showrightborder
        {
            get { return _mapCellBorder.rightborder; }
            set { _mapCellBorder.rightborder = value; }
        }

        [Category("Behavior")]
        [Description("Set Show Top Border.")]
        [ReadOnly(false)]
        [DisplayName("Show Top Border")]
        public bool showtopborder
        {
            get { return _mapCellBorder.topborder; }
            set { _mapCellBorder.topborder = value; }
        }

        [ReadOnly(false)]
        [Description("Set Show Bottom Border.")]
        [Category("Behavior")]        
        [DisplayName("Show Bottom Border")]
        public bool showbottomborder
        {
            get { return _mapCellBorder.bottomborder; }
            set { _mapCellBorder.bottomborder = value; }
        }



        public bool isPropertyHidden(System.Reflection.PropertyInfo Field)
        {
            return false;
        }


        public Bravinix.ProjectObjectModel.mapObject GetMapParentObject(Type type)
        {

            return GetMapObject().mParent;
        }

        public Bravinix.ProjectObjectModel.mapObject GetMapObject()
        {
            return _mapCellBorder;
        }

        public IMapPropertyInterface GetMapProperty()
        {
            return this;
        }

        public string GetMapObjectDescription()
        {
            return this._mapCellBorder.ToString();
        }
    }

    /// <summary>
    /// Dialog that hosts a connection-string editing control and passes its values straight through
    /// these properties.
    /// </summary>
    public class frmEditConnectString : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private ctlEditConnString ctlEditConnString1;
        private Infragistics.Win.Misc.UltraButton btnOk;
        private Infragistics.Win.Misc.UltraButton btnCancel;


        public frmEditConnectString()
        {
            InitializeComponent();
        }

        public string ConnectString
        {
            get { return ctlEditConnString1.ConnectionString; }
            set { ctlEditConnString1.ConnectionString = value; }
        }

        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]

        public string DataBaseName
        {
            get { return ctlEditConnString1.DataBaseName; }
            set { ctlEditConnString1.DataBaseName = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string UserName
        {
            get { return ctlEditConnString1.UserName; }
            set { ctlEditConnString1.UserName = value; }
        }

        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string Password
        {
            get { return ctlEditConnString1.Password; }
            set { ctlEditConnString1.Password = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool isConnectionStringSpecified
        {
            get { return ctlEditConnString1.isConnectionStringSpecified; }
            set { ctlEditConnString1.isConnectionStringSpecified = value; }
        }
        
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string DSN
        {
            get { return ctlEditConnString1.DSN; }
            set { ctlEditConnString1.DSN = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public mapServerType ServerType
        {
            get { return ctlEditConnString1.ServerType; }
            // Assigning mapServerType.none is silently ignored and leaves the control's current
            // server type in place.
            set
            {
                if (value == mapServerType.none)
                {
                    return;
                }
                ctlEditConnString1.ServerType = value; 
            }
        }



     
        /// <summary>
        /// The Cancel button also carries DialogResult.Cancel and is the form's CancelButton, so
        /// Escape gives the same result.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Accepts a string that checkOk reports as failing only if the user answers Yes. On No the
        /// method returns without closing, so the dialog stays open for further edits.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (!ctlEditConnString1.checkOk())
            {
                DialogResult dr = MessageBox.Show("This Connect string cannot connect to the database, do you want to use it anyway?", Utils.WhiteLabel.productName, MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                return;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            return;


        }

        private void ctlEditConnString1_Load(object sender, System.EventArgs e)
        {

        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditConnectString));
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ctlEditConnString1 = new Bravinix.AppBuilder.Library.ctlEditConnString();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            appearance1.BackColor = System.Drawing.Color.LightGray;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnOk.Appearance = appearance1;
            this.btnOk.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
            this.btnOk.Location = new System.Drawing.Point(608, 247);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(68, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            appearance2.BackColor = System.Drawing.Color.LightGray;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnCancel.Appearance = appearance2;
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(537, 247);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ctlEditConnString1
            // 
            this.ctlEditConnString1.BackColor = System.Drawing.Color.Transparent;
            this.ctlEditConnString1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditConnString1.isConnectionStringSpecified = false;
            this.ctlEditConnString1.Location = new System.Drawing.Point(0, 0);
            this.ctlEditConnString1.metadataURI = "";
            this.ctlEditConnString1.Name = "ctlEditConnString1";
            this.ctlEditConnString1.Size = new System.Drawing.Size(703, 282);
            this.ctlEditConnString1.TabIndex = 0;
            this.ctlEditConnString1.Load += new System.EventHandler(this.ctlEditConnString1_Load);
            // 
            // frmEditConnectString
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(703, 282);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.ctlEditConnString1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditConnectString";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database Connection";
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Converter that turns the show-if enum into a drop-down of readable strings and maps a chosen
    /// string back to the enum.
    /// </summary>
    public class MapShowIfConverter : StringConverter
    {
        /// <summary>
        /// Rebuilt on every GetStandardValues call, so the list always matches the current menu
        /// item's parent.
        /// </summary>
        private List<string> strings;

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Reverses ToString below: each " &amp; " becomes "_" before parsing, so an enum name A_B
        /// shown as "A &amp; B" parses back to A_B. Enum.Parse throws on text that names no enum
        /// value.
        /// </summary>
        public static mapMenuItemShowTypes ToEnum(string value)
        {
            return (mapMenuItemShowTypes)Enum.Parse(typeof(mapMenuItemShowTypes), value.Replace(" & ", "_"));
        }

        public static string ToString(mapMenuItemShowTypes value)
        {
            return value.ToString().Replace("_", " & ");
        }


        private void setupList()
        {
            strings = new List<string>();

            foreach (mapMenuItemShowTypes item in Enum.GetValues(typeof(mapMenuItemShowTypes)))
            {
                strings.Add(ToString(item));
            }
        }

        /// <summary>
        /// Grid menu items may only show in the header, the footer or both, so the other enum
        /// values are left out.
        /// </summary>
        private void setupGridList()
        {
            strings = new List<string>();

            foreach (mapMenuItemShowTypes item in Enum.GetValues(typeof(mapMenuItemShowTypes)))
            {
                if (item == mapMenuItemShowTypes.Header | item == mapMenuItemShowTypes.Footer | item == mapMenuItemShowTypes.Both)
                {
                    strings.Add(ToString(item));
                }
            }
        }

        /// <summary>
        /// The instance is cast to MapMenuItemProperty before the type test, so the test below only
        /// picks between the list and a null result.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            mapObject obj = ((MapMenuItemProperty)context.Instance).getMenuItem().mParent;
            if (context.Instance is IMapPropertyInterface)
            {
                if (obj is mapGrid)
                {
                    setupGridList();
                }
                else
                {
                    setupList();
                }

                return new TypeConverter.StandardValuesCollection(strings.ToArray());
            }
            else
            {
                return null;
            }
        }
    }


    /// <summary>
    /// Designer field control that previews note and HTML fields as a read-only formatted text box
    /// with an optional title label above it.
    /// </summary>
    public class MapFieldNoteFieldControl : FieldControl
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor mapNoteField;

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.mapNoteField = new Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor();
            this.SuspendLayout();
            // 
            // mapLabel
            // 
            this.mapLabel.Size = new System.Drawing.Size(216, 20);
            // 
            // mapNoteField
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BorderColor = System.Drawing.Color.Black;
            this.mapNoteField.Appearance = appearance1;
            this.mapNoteField.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.mapNoteField.Location = new System.Drawing.Point(0, 27);
            this.mapNoteField.Margin = new System.Windows.Forms.Padding(4);
            this.mapNoteField.Name = "mapNoteField";
            this.mapNoteField.Padding = new System.Drawing.Size(2, 2);
            this.mapNoteField.ReadOnly = true;
            this.mapNoteField.Size = new System.Drawing.Size(384, 42);
            this.mapNoteField.TabIndex = 5;
            this.mapNoteField.Value = "&lt;sample text&gt;<br/>";
            // 
            // MapFieldNoteFieldControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.mapNoteField);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "MapFieldNoteFieldControl";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(384, 69);
            this.Controls.SetChildIndex(this.mapLabel, 0);
            this.Controls.SetChildIndex(this.mapNoteField, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Hands the note editor and its appearance to the base as the data control, so base-class
        /// styling and sample text apply to it.
        /// </summary>
        public MapFieldNoteFieldControl()
        {
            InitializeComponent();
            this.MapDataControl = this.mapNoteField;
            this.MapDataControlAppearance = this.mapNoteField.Appearance;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the child controls exist before setup binds
        /// the field.
        /// </summary>
        public MapFieldNoteFieldControl(mapField mapFieldPar):this()
        {
            this.setup(mapFieldPar);
        }



        /// <summary>
        /// Height is the line count times the font size, plus 20 for the label when a title exists.
        /// For example, lines "3" and fontsize "12" give 36, so the control is 56 high with the
        /// editor starting at 20, or 36 high with no title.
        /// </summary>
        public override void layout(int width, int height)
        {

            if (this.Parent != null && _mapField!=null)
            {
                this.mapNoteField.Width = width;
                this.mapNoteField.Left = 0;
            }

            if (_mapField == null)
            {
                this.Width = width;
                return;
            }

            // TryParse sets the value to 0 when parsing fails, so a missing or invalid line count
            // ends up as 5 through the zero check.
            int lines = 5;
            Int32.TryParse(_mapField.lines, out lines);
            if (lines == 0)
            {
                lines = 5;
            }

            int fontsize = 10;

            // A null font size also resets both stored font sizes to 10, and the TryParse below
            // then falls back to 10 for the height.
            if (_mapField.fontsize == null)
            {
                this.mapDataControlFontsize = 10f;
                this.mapLabelFontSize = 10f;
            }

            Int32.TryParse(_mapField.fontsize, out fontsize);
            if (fontsize == 0)
            {
                fontsize = 10;
            }
        
            int lineheight = lines * fontsize;

            if (_mapField != null)
            {
                // Fields nested in a header or in another field take a width computed by calcwidth
                // from the available width and 40; other fields span the full width.
                if (_mapField.mParent.mParent is mapHeader || _mapField.mParent.mParent is mapField)
                {
                    int newWidth = this._mapField.calcwidth(width, 40);
                    this.Width = newWidth;
                }
                else
                {
                    this.Width = width;
                }
             }
            else
            {
                this.Width = width;
            }

            string title = _mapField.getResourceString(_mapField.title);

            if (mapObject.IsEmpty(title))
            {
                this.mapNoteField.Top = 0;
                this.mapNoteField.Height = lineheight;
                this.mapLabel.Visible = false;
                this.Height = lineheight;

            }
            else
            {
                this.mapLabel.Visible = true;
                this.mapLabel.Height = 20;
                this.mapLabel.Left = 0;

                this.mapNoteField.Left = 0;
                this.mapNoteField.Top = 20;
                this.Height = lineheight + 20;

                this.mapNoteField.Height = lineheight;
            }
        }


        /// <summary>
        /// Sample text depends on the type because this control renders both html and note fields.
        /// </summary>
        protected override string getSampleText()
        {
            if (_mapField.type == mapFieldType.html)
            {
                return "<html><body>sample html</body></html>";
            }
            else
            {
                return "sample text line 1\r\nsample text line 2";
            }
        }


       /// <summary>
       /// Windows key-down message identifier, compared against the message code below.
       /// </summary>
       private const int WM_KEYDOWN = 0x0100;

       protected override bool  ProcessKeyPreview(ref Message m)
       {
           
           // Combines the key in WParam with the modifier keys held at that moment.
           KeyEventArgs e = new KeyEventArgs((Keys)(int)m.WParam | ModifierKeys);
 
           // Delete on key-down removes the field, and the message is still passed to the base
           // afterwards.
           if (m.Msg == WM_KEYDOWN && e.KeyCode == Keys.Delete)
           {
               DeleteField_Click(this,null);

           }
           return base.ProcessKeyPreview(ref m);
       }

       
    }
}
