using System;
using System.Collections.Generic;


using System.Xml;
using System.Xml.Serialization;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using System.Drawing;

namespace Bravinix.ProjectObjectModel
{
    #region Project Section

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapCellsFont : mapObject
    {
            private bool boldField;
            
            private string heightField;
            
            private bool italicField;
            
            public mapCellsFont()
            {
                this.boldField = false;
                this.italicField = false;
            }
            
            [System.Xml.Serialization.XmlAttributeAttribute()]
            [System.ComponentModel.DefaultValueAttribute(false)]
            public bool bold
            {
                get
                {
                    return this.boldField;
                }
                set
                {
					if (project != null && this.boldField != value) project.dirty = true;
                    this.boldField = value;
                    notifyChange("boldField");
                }
            }
            
            [System.Xml.Serialization.XmlAttributeAttribute(DataType="nonNegativeInteger")]
            public string height
            {
                get
                {
                    return this.heightField;
                }
                set
                {
					if (project != null && this.heightField != value) project.dirty = true;
                    this.heightField = value;
                    notifyChange("heightField");
                }
            }
            
            [System.Xml.Serialization.XmlAttributeAttribute()]
            [System.ComponentModel.DefaultValueAttribute(false)]
            public bool italic
            {
                get
                {
                    return this.italicField;
                }
                set
                {
					if (project != null && this.italicField != value) project.dirty = true;
                    this.italicField = value;
                    notifyChange("italicField");
                }
            }

            public System.Drawing.Font getFont(String fontname)
            {
                System.Drawing.FontStyle fstyle = FontStyle.Regular;
                int fheight = 11;
                if (this.bold)
                {
                    fstyle = FontStyle.Bold;
                }
                if (this.italic)
                {
                    if (fstyle == FontStyle.Regular)
                    {
                        fstyle = FontStyle.Italic;
                    }
                    else
                    {
                        fstyle = fstyle | FontStyle.Italic;
                    }
                }
                    fheight = ((int)this.heightFloat);
                return new System.Drawing.Font(fontname , fheight , fstyle );

            }
            public System.Drawing.Font getFont()
            {
                int fnheight = (int)Math.Round(this.heightFloat);
                System.Drawing.FontStyle fnbold = new System.Drawing.FontStyle();
                if (this.bold)
                    fnbold = System.Drawing.FontStyle.Bold;
                if (this.italic)
                    fnbold |= System.Drawing.FontStyle.Italic;
                System.Drawing.Font fnfont = new System.Drawing.Font("Arial", fnheight, fnbold);
                return fnfont;
            }
            public mapCellsFont deepcopy()
            {
                mapCellsFont newfont = new mapCellsFont ();
                newfont.bold = this.bold;
                newfont.height = this.height;
                newfont.italic = this.italic;
                return newfont;
            }

            public override void DeleteMe()
            {
                throw new Exception();
            }
            internal override Boolean Check(String prefix, List<CheckError> errors, Boolean reset)
            {
                Boolean b = false;
                return b;
            }



            public float heightFloat
            {
                get
                {
                    if (this.height == null || this.height == "")
                    {
                        return 10 * MapGlobal.BB_WM_fontscaling;
                    }
                    else
                    {
                        return Convert.ToSingle(this.height) * MapGlobal.BB_WM_fontscaling;
                    }
                }
            }
            public int height_int
            {
                get
                {
                    if (this.height == null || this.height == "")
                    {
                        return 10;
                    }
                    else
                    {
                        return Convert.ToInt32(height);
                    }
                }
            }

            public override String ToString()
            {
                return "Cells Font";
            }
            public override void setParentReferences(mapObject p, mapProject project)
            {
                this._parent = p;
                this.project = project;
            }

            public System.Drawing.FontStyle  GetFontStyle()
            {
                FontStyle fs = FontStyle.Regular;

                if (this.bold)
                {
                        fs= fs | FontStyle.Bold;
                }
                if (this.italic)
                {
                        fs = fs | FontStyle.Italic;
                }
                return fs;
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapColumn : mapGuiObject
    {

        private mapCellsFont cellfontField;

        private mapColorsCType cellcolorField;

        private mapCellBorder cellborderField;

        private mapCellBorder cellborderfocusField;
        
        private mapMenuItem[] contextmenusField;
        
        private mapMenuItem[] menuitemsField;
        
        private string fieldField;

        private string widthField;

        [XmlIgnore]
        public int m_xpos_int = -1;
        [XmlIgnore]
        public int m_width_int = -1;
        [XmlIgnore]
        public int m_height_int = -1;

        [XmlIgnore]
        public int controlWidth;

        private string heightField;
        
        private string labelField;
        
        private Boolean hideifemptyField;
        
        private string formatstringField;

        private string xposField;
        
        private string yposField;
        
        private string sortorderField;
        
        private string labeldisplayfieldField;
        
        private Boolean sortascField;
        
        private Boolean wordwrapField;
        
        private mapAlign textalignField;

        private String wngField;


        private Char widthUnits;
        private Char xPosUnits;

        private string m_modifedFormatString;
        /// <summary>
        /// Modified version of the format string for C# compatibility (e.g. E to d, mm to m, hh to h and Java formats)
        /// </summary>
        public string ModifiedFormatString
        {
            get
            {
                if ((m_modifedFormatString == null) && (this.formatstring != null))
                    m_modifedFormatString = javaToCDateFormatConverter(this.formatstring);
                return m_modifedFormatString;
            }
        }
        private static string javaToCDateFormatConverter(string format)
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder(format);

            // Convert Java dates to C# equivalents
            s.Replace("e", "ddd").Replace("ee", "ddd").Replace("eee", "ddd").Replace("eeee", "dddd");
            s.Replace("E", "ddd").Replace("EE", "ddd").Replace("EEE", "ddd").Replace("EEEE", "dddd");

            return s.ToString();
        }

        public mapColumn()
        {
            this.hideifemptyField = false;
            this.xposField = "0";
            this.yposField = "0";
            this.sortorderField = "0";
            this.sortascField = true;
            this.wordwrapField = false;
            this.textalignField = mapAlign.left;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapCellsFont cellfont
        {
            get
            {
                return this.cellfontField;
            }
            set
            {
				if (project != null && this.cellfontField != value) project.dirty = true;
                this.cellfontField = value;
                notifyChange("cellfontField");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapColorsCType cellcolor
        {
            get
            {
                return this.cellcolorField;
            }
            set
            {
				if (project != null && this.cellcolorField != value) project.dirty = true;
                this.cellcolorField = value;
                notifyChange("cellcolorField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapCellBorder cellborder
        {
            get
            {
                return this.cellborderField;
            }
            set
            {
				if (project != null && this.cellborderField != value) project.dirty = true;
                this.cellborderField = value;
                notifyChange("cellborderField");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapCellBorder cellborderfocus
        {
            get
            {
                return this.cellborderfocusField;
            }
            set
            {
				if (project != null && this.cellborderfocusField != value) project.dirty = true;
                this.cellborderfocusField = value;
                notifyChange("cellborderfocusField");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapMenuItem[] contextmenus
        {
            get
            {
                return this.contextmenusField;
            }
            set
            {
				if (project != null && this.contextmenusField != value) project.dirty = true;
                this.contextmenusField = value;
                notifyChange("contextmenusField");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapMenuItem[] menuitems
        {
            get
            {
                return this.menuitemsField;
            }
            set
            {
				if (project != null && this.menuitemsField != value) project.dirty = true;
                this.menuitemsField = value;
                notifyChange("menuitemsField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string field
        {
            get
            {
                return this.fieldField;
            }
            set
            {
				if (project != null && this.fieldField != value) project.dirty = true;
                this.fieldField = value;
                notifyChange("fieldField");
            }
        }
        

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string width
        {
            get
            {
                return this.widthField;
            }
            set
            {
				if (project != null && this.widthField != value) project.dirty = true;
                this.widthField = value;
                notifyChange("widthField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string height
        {
            get
            {
                return this.heightField;
            }
            set
            {
				if (project != null && this.heightField != value) project.dirty = true;
                this.heightField = value;
                notifyChange("heightField");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string res_label
        {
            get
            {
                return this.getResourceString(this.label);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public String[] res_labels
        {
            get
            {
                return getResourceStrings(this.label);
            }
            set
            {
                this.label = this.setResourceStrings(this.labelField, value);
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string label
        {
            get
            {
                return this.labelField;
            }
            set
            {
				if (project != null && this.labelField != value) project.dirty = true;
                this.labelField = value;
                notifyChange("labelField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool hideifempty
        {
            get
            {
                return this.hideifemptyField;
            }
            set
            {
				if (project != null && this.hideifemptyField != value) project.dirty = true;
                this.hideifemptyField = value;
                notifyChange("hideifemptyField");
            }
        }
        

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formatstring
        {
            get
            {
                return this.formatstringField;
            }
            set
            {
				if (project != null && this.formatstringField != value) project.dirty = true;
                this.formatstringField = value;
                notifyChange("formatstringField");
            }
        }

        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string xpos
        {
            get
            {
                return this.xposField;
            }
            set
            {
				if (project != null && this.xposField != value) project.dirty = true;
                this.xposField = value;
                notifyChange("xposField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="nonNegativeInteger")]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string ypos
        {
            get
            {
                return this.yposField;
            }
            set
            {
				if (project != null && this.yposField != value) project.dirty = true;
                this.yposField = value;
                notifyChange("yposField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="nonNegativeInteger")]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string sortorder
        {
            get
            {
                return this.sortorderField;
            }
            set
            {
				if (project != null && this.sortorderField != value) project.dirty = true;
                this.sortorderField = value;
                notifyChange("sortorderField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string labeldisplayfield
        {
            get
            {
                return this.labeldisplayfieldField;
            }
            set
            {
				if (project != null && this.labeldisplayfieldField != value) project.dirty = true;
                this.labeldisplayfieldField = value;
                notifyChange("labeldisplayfieldField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public Boolean sortasc
        {
            get
            {
                return this.sortascField;
            }
            set
            {
				if (project != null && this.sortascField != value) project.dirty = true;
                this.sortascField = value;
                notifyChange("sortascField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public Boolean wordwrap
        {
            get
            {
                return this.wordwrapField;
            }
            set
            {
				if (project != null && this.wordwrapField != value) project.dirty = true;
                this.wordwrapField = value;
                notifyChange("wordwrapField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapAlign.left)]
        public mapAlign textalign
        {
            get
            {
                return this.textalignField;
            }
            set
            {
				if (project != null && this.textalignField != value) project.dirty = true;
                this.textalignField = value;
                notifyChange("textalignField");
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public String wng
        {
            get
            {
                return this.wngField;
            }
            set
            {
                if (project != null && this.wngField != value) project.dirty = true;
                this.wngField = value;
                notifyChange("wngField");
            }
        }

        public override mapObject deepcopyArray(Boolean createNewId)
        {
            mapColumn column = new mapColumn();
            column.controlWidth = this.controlWidth;
            column.field = this.field;
            column.formatstring = this.formatstring;
            column.height = this.height;
            column.hideifempty = this.hideifempty;
            column.label = this.project.copyResourceStrings(this.label);
            column.sortasc = this.sortasc;
            column.textalign = this.textalign;
            column.width = this.width;
            column.wordwrap = this.wordwrap;
            column.xpos = this.xpos;
            column.ypos = this.ypos;
            column.sortorder = this.sortorder;
            column.labeldisplayfield = this.labeldisplayfield;
            column.wng = this.wng;
            if (this.cellcolor != null)
            {
                column.cellcolor = this.cellcolor.deepcopy();     
            }
            if (this.cellfont != null)
            {
                column.cellfont = this.cellfont.deepcopy();
            }
            if (this.cellborder != null)
            {
                column.cellborder = this.cellborder.deepcopy();
            }
            if (this.cellborderfocus != null)
            {
                column.cellborderfocus = this.cellborderfocus.deepcopy();
            }
            column.contextmenus = mapArrays.DeepCopy(this.contextmenus, createNewId);
            column.menuitems = mapArrays.DeepCopy(this.menuitems, createNewId);
            return column;
        }


        public override void setDefault ()
        {
            this.cellborder = new mapCellBorder();
            this.cellborder.leftborder = false;
            this.cellborder.bottomborder = false;

            this.cellborderfocus = new mapCellBorder();
            this.cellborderfocus.leftborder = false;
            this.cellborderfocus.bottomborder = false;
        }

        public System.Drawing.Rectangle getRectangle()
        {
            int x = 0;
            int y = 0;
            int width = 0;
            int height = 11;

            Int32.TryParse(this.xpos , out x);
            Int32.TryParse(this.ypos , out y);
            Int32.TryParse(this.width , out width);
            if (this.height != null)
            {
                Int32.TryParse(this.height , out height);
            }
            return new System.Drawing.Rectangle(x, y, width, height);
        }
        public override void DeleteMe()
        {
            throw new Exception ();
        }
        internal override Boolean Check (String prefix , List<CheckError> errors, Boolean reset)
        {
            Boolean b = false;
            if (reset)
            {
                this.wng = null;
                this.ignoredWarnings = null;
            }
            if (Misc.IsEmpty(this.field))
            {
                b |= this.addError(errors, new CheckError (112, prefix, this, "field", "not set", CheckError.Types.Warning, null));                
            }
            String table = ((mapGrid)this._parent).table;
            if (! Misc.IsEmpty(table))
            {
                Boolean found = this.getApplication().FindTableField(table, this.field);

                if (!found)
                {
                    b |= this.addError(errors, new CheckError (113, prefix, this, "field", "not found in grid", CheckError.Types.Error, this.field ));
                }
            }
            if (this.contextmenus != null)
            {
                foreach (mapMenuItem item in this.contextmenus)
                {
                    b |= item.Check(prefix, errors, reset);
                }
            }
            if (this.menuitems != null)
            {
                foreach (mapMenuItem item in this.menuitems)
                {
                    b |= item.Check(prefix, errors, reset);
                }
            }            
            return b;
        }

        private void ensureCellColor()
        {
            if (this.cellcolor == null)
            {
                this.cellcolor = new mapColorsCType();
                this.cellcolor.setParentReferences(this);
            }
        }

        #region mapGuiObject

        [XmlIgnore]
        public override mapColors ForeColor
        {
            get
            {
                if (this.cellcolor != null)
                {
                    return this.cellcolor.ForeColor;
                }
                else
                {
                    return ((mapGrid)this.mParent).ForeColor;
                }
            }
            set
            {
                this.ensureCellColor();
                this.cellcolor.setForeColorFromProperty(value, ForeColor);
            }

        }

        [XmlIgnore]
        public override mapColors BackColor
        {
            get
            {
                if (this.cellcolor != null)
                {
                    return this.cellcolor.BackColor;
                }
                else
                {
                    return ((mapGrid)this.mParent).BackColor;
                }
            }
            set
            {
                this.ensureCellColor();
                this.cellcolor.setBackColorFromProperty(value, this.BackColor);
            }
        }
        [XmlIgnore]
        public override mapColors BorderColor
        {
            get
            {
                if (this.cellcolor != null)
                {
                    return this.cellcolor.BorderColor;
                }
                else
                {
                    return ((mapGrid)this.mParent).BorderColor;
                }
            }
            set
            {
                this.ensureCellColor();
                this.cellcolor.setBorderColorFromProperty(value);
            }

        }

        [XmlIgnore]
        public override mapColors FocusColor
        {
            get
            {
                if (this.cellcolor != null)
                {
                    return this.cellcolor.FocusColor;
                }
                else
                {
                    return ((mapGrid)this.mParent).FocusColor;
                }
            }
            set
            {
                this.ensureCellColor();
                this.cellcolor.setFocusColorFromProperty(value);
            }

        }
        #endregion


        public char getWidthUnits ()
        {
            this.setupWidth();
            return this.widthUnits;
        }
        public char getXposUnits()
        {
            this.setupXpos();
            return this.xPosUnits;
        }
        [XmlIgnore]
        public int sortorder_int
        {
            get
            {
                if (this.sortorder == null || this.sortorder == "")
                {
                    return 0;
                }
                return Int32.Parse(this.sortorder);
            }
            set
            {
                this.sortorder = value.ToString();
            }
        }

        [XmlIgnore]
        public int xpos_int
        {
            get
            {
                if (this.m_xpos_int == -1)
                {
                    this.setupXpos();
                }
                return this.m_xpos_int;
            }
            set
            {
                this.m_xpos_int = value;
                if (this.m_xpos_int == -1)
                {
                    this.setupXpos();
                }
            }

        }
        [XmlIgnore]
        public int ypos_int
        {
            get
            {
                if (this.ypos == null || this.ypos == "")
                {
                    return 0;
                }
                return Int32.Parse(this.ypos);
            }
        }
        [XmlIgnore]
        public int width_int
        {
            get
            {
                    this.setupWidth();
                return this.m_width_int;
            }
            set
            {
                this.m_width_int = value;
                this.setupWidth();
            }
        }
       [XmlIgnore]
        public int height_int
        {
            get
            {
                if (this.height != null && this.height.Length > 0)
                {
                    m_height_int = Int32.Parse(this.height);
                }
                else
                {
                    this.m_height_int = 0;
                }
                return this.m_height_int;
            }

        }

        private void setupWidth()
        {
            mapField.s_setupWidth(ref this.widthField, ref this.m_width_int, ref this.widthUnits);
        }
        private void setupXpos()
        {
            mapField.s_setupWidth(ref this.xposField, ref this.m_xpos_int, ref this.xPosUnits);
        }
        [XmlIgnore]
        public mapGrid parent
        {
            get
            {
                return (mapGrid)this._parent;
            }
            set
            {
                this._parent = value;
            }
        }
        public override String ToString()
        {
            String label_res = project.getResourceString(this.label);
            try
            {
                if (label_res != null)
                {
                    return label_res;
                }
                if (this.field != null)
                {
                    return this.field;
                }
                return "Column#" + this.getArrayPosition(this.parent.columns) + (mapObject.IsEmpty(label_res) ? "" : label_res);
            }
            catch (Exception)
            {
            }
            return "Column: " + (mapObject.IsEmpty(label_res) ? "" : label_res );
        }

        public override void getResourceStrings(List<String> resourceids, Boolean create)
        {
            this.label = this.addResourceString(resourceids, this.label, create);
            if (this.menuitems != null)
            {
                foreach (mapMenuItem item in this.menuitems)
                {
                    item.getResourceStrings(resourceids, create);
                }
            }
            if (this.contextmenus != null)
            {
                foreach (mapMenuItem item in this.contextmenus)
                {
                    item.getResourceStrings(resourceids, create);
                }
            }
        }
        
        public override void removeResourceStrings(Boolean remove)
        {
            this.label = this.deleteResourceString(this.label, remove);
            if (this.menuitems != null)
            {
                foreach (mapMenuItem item in this.menuitems)
                {                    
                    item.removeResourceStrings(remove);
                }
            }
            if (this.contextmenus != null)
            {
                foreach (mapMenuItem item in this.contextmenus)
                {
                    item.removeResourceStrings(remove);
                }
            }
        }

        public override void setParentReferences(mapObject p , mapProject project)
        {
            this._parent = p;
            this.project = project;
            if (this.cellfont != null)
            {
                this.cellfont.setParentReferences(this);
            }
            if (this.cellcolor != null)
            {
                this.cellcolor.setParentReferences(this);
            }
            if (this.cellborder != null)
            {
                this.cellborder.setParentReferences(this);
            }
            if (this.cellborderfocus != null)
            {
                this.cellborderfocus.setParentReferences(this);
            }
            if (this.menuitems != null)
            {
                foreach (mapMenuItem item in this.menuitems)
                {
                    item.setParentReferences(this , project);
                }
            }
            if (this.contextmenus != null)
            {
                foreach (mapMenuItem item in this.contextmenus)
                {
                    item.setParentReferences(this , project);
                }
            }
        }

        
        public mapMenuItem[] addSortMenu(mapMenuItem[] items , mapMenuItem menu)
        {
            items = mapArrays.InsertAtEnd(items, menu);
            menu.id = this.field + "_Sort";
            menu.label= "Sort";
            menu.menuactions = new mapAction[1];
            mapAction action = new mapAction();
            menu.menuactions[0] = action;
            action.action = mapActionTypes.GridColumn_Sort;
            action.field = "grid:" + this.field;
            return items;
        }
        public mapMenuItem[] addFilterMenu(mapMenuItem[] items, mapMenuItem menu)
        {
            items = mapArrays.InsertAtEnd(items, menu); 
            menu.id = this.field + "_Filt";
            menu.label= "Filter";
            menu.menuactions = new mapAction[1];
            mapAction action = new mapAction();
            menu.menuactions[0] = action;
            action.action = mapActionTypes.GridColumn_Filter;
            action.field = "grid:" + this.field;
            return items;
        }
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class mapCellBorder : mapObject {
        private Boolean topborderField;
        
        private Boolean bottomborderField;
        
        private Boolean leftborderField;
        
        private Boolean rightborderField;
        
        public mapCellBorder() {
            this.topborderField = false;
            this.bottomborderField = true;
            this.leftborderField = false;
            this.rightborderField = true;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public Boolean topborder {
            get {
                return this.topborderField;
            }
            set {
				if (project != null && this.topborderField != value) project.dirty = true;
                this.topborderField = value;
                notifyChange("topborderField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public Boolean bottomborder {
            get {
                return this.bottomborderField;
            }
            set {
				if (project != null && this.bottomborderField != value) project.dirty = true;
                this.bottomborderField = value;
                notifyChange("bottomborderField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public Boolean leftborder {
            get {
                return this.leftborderField;
            }
            set {
				if (project != null && this.leftborderField != value) project.dirty = true;
                this.leftborderField = value;
                notifyChange("leftborderField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public Boolean rightborder {
            get {
                return this.rightborderField;
            }
            set {
				if (project != null && this.rightborderField != value) project.dirty = true;
                this.rightborderField = value;
                notifyChange("rightborderField");
            }
        }
        public override void DeleteMe()
        {
            throw new Exception ();
        }


        internal override Boolean Check(String prefix, List<CheckError> errors, Boolean reset)
        {
            return true;
        }
        public mapCellBorder deepcopy()
        {
            mapCellBorder obj = new mapCellBorder();
            obj.bottomborder = this.bottomborder;
            obj.leftborder = this.leftborder;
            obj.rightborder = this.rightborder;
            obj.topborder = this.topborder;
            return obj;
            
        }

        public override String ToString()
        {
            return "Cell Border";
        }
        public override void setParentReferences(mapObject p , mapProject project)
        {
            this._parent = p;
            this.project = project;
        }
    }
    #endregion
}
