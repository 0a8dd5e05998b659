using System;
using System.Data.SQLite;
using System.Windows.Forms;

namespace Bravinix.ProjectObjectModel
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapField
    {
        
        private char widthUnits;
        private char titleWidthUnits;
        
        private mapFieldAction[] fieldactionsField;
        
        private mapFieldAction[] focusactionsField;
        
        private mapListValue[] listvaluesField;
        
        private mapConstraint[] constraintsField;
        
        private mapFields fieldsField;
        
        private mapMenuItem[] menuitemsField;
        
        private mapMenuItem[] contextmenusField;
        
        private mapScript fieldchangedField;
        
        private bool italicField;
        
        private string idField;
        
        private mapFieldType typeField;
        
        private string datasourceField;
        
        private string datatableField;
        
        private bool sortlistField;
        
        private bool focusableField;
        
        private string lookuptableField;
        
        private string lookupdatasourceField;
        
        private string lookupdisplayfieldField;
        
        private string lookuplistfieldField;
        
        private mapConstraintTypes constrainttypeField;
        
        private mapListTypes listtypeField;
        
        private string maxcharsField;
        
        private string fontsizeField;
        
        private bool boldField;
        
        private mapAlign alignField;
        
        private mapAlign aligniconField;
        
        private string titleField;
        
        private bool borderField;
        
        private string linesField;
        
        private bool readonlyField;
        
        private string valueField;
        
        private mapColors forecolorField;

        private bool forecolorFieldSpecified;

        private mapColors backcolorField;

        private bool backcolorFieldSpecified;

        private mapColors bordercolorField;

        private bool bordercolorFieldSpecified;

        private mapColors focuscolorField;

        private bool focuscolorFieldSpecified;
        
        private string emptyListSelectionField;
        
        private bool allowEmptyField;
        
        private string titlewidthField;
        
        private string formatField;
        
        private string heightField;
        
        private bool autoTouchHeightField;
        
        private bool visibleField;
        
        private double incrementsField;
        
        private bool incrementsFieldSpecified;
        
        private string iconField;
        
        private string focusiconField;
        
        private string widthField;
        
        private mapPosition positionField;
        
        private string shortcutField;
        
        private bool clockField;
        
        private string searchurlField;
        
        private mapGpsProviders gpsProviderField;
        
        private string dgvisiblefieldField;
        
        private string dglabelfieldField;
        
        private mapSystemMenuOverride systemmenuoverrideField;
        
        private string zoomlevelField;
        
        private string wngField;
        

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isForecolorFieldSpecified
        {
            get { return this.forecolorFieldSpecified; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isBackcolorFieldSpecified
        {
            get { return this.backcolorFieldSpecified; }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isFocuscolorFieldSpecified
        {
            get { return this.focuscolorFieldSpecified; }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isBordercolorFieldSpecified
        {
            get { return this.bordercolorFieldSpecified; }
        }

        /**
         * Get the colors specified by the parent objects of this field
         * */
        public mapColorsCType getDefaultColors()
        {
            return defaultColors;
        }
        /**
         * Set the colors specified by the parent objects of this field. Affects all child fields.
         * */
        public void setDefaultColors(mapColorsCType colors)
        {
            defaultColors = colors;
            if (this.fields != null && this.fields.Items != null)//propagate the new colors to all child fields
            {
                for (int a = 0; a < this.fields.Items.Length; a++)
                {
                    if (this.fields.Items[a] is mapField)
                    {
                        ((mapField)fields.Items[a]).setDefaultColors(colors);
                    }
                }
            }
        }
        /**
         * Get the colors specified by this field (or the MAP globals that this field inherits from)
         * */
        public mapColorsCType getColors()
        {
            return new mapColorsCType(new mapColorsCType(forecolorSpecified ? forecolor : MapGlobal.forecolor, backcolorSpecified ? backcolor : MapGlobal.backcolor
                    , bordercolorSpecified ? bordercolor : MapGlobal.bordercolor, focuscolorSpecified ? focuscolor : MapGlobal.focuscolor), this.defaultColors);
        }
        /**
         * Get the ratio a label should take of its parent group's width (like this field's)
         * */
        public int titlewidth_int
        {
            get
            {
                setupTitleWidth();
                return m_titlewidth_int;
            }
        }
        /**
         * This field's height in pixels
         * */
        public int height_int
        {
            get
            {
                if (m_height_int == -1)
                {
                    if (height == null || height == "")
                    {
                        m_height_int = 0;
                    }
                    else
                    {
                        m_height_int = int.Parse(height);
                    }
                }
                return m_height_int;
            }
        }
        /**
         * If this field has multiple lines, How many lines do we display? (A combobox does not use this value.
         * */
        public int lines_int
        {
            get
            {
                if (lines == null || lines == "")
                {
                    return 10;
                }
                return int.Parse(lines);
            }
        }
        /**
         * This field's text font size, in pixels
         * */
        public int fontsize_int
        {
            get
            {
                return (int)Math.Round(Convert.ToInt32(fontsize) * MapGlobal.BB_WM_fontscaling);
            }
        }
        int m_width_int = -1;
        int m_titlewidth_int = -1;
        int m_height_int = -1;
        /**
         * Get the width of the field, in user-specified (unscaled) pixels, or as a percentage of its parent container
         * */
        public int width_int
        {
            get
            {
                setupWidth();
                return m_width_int;
            }
        }
        /**
         * Is the width in pixels ('p'), or proportional ('%')
         * */
        public char getWidthUnits()
        {
            setupWidth();
            return this.widthUnits;
        }
        public char getTitleWidthUnits()
        {
            setupTitleWidth();
            return this.titleWidthUnits;
        }
        void setupTitleWidth()
        {
            if (m_titlewidth_int == -1)
            {
                try
                {
                    if (this.titlewidth.EndsWith("%"))
                    {
                        m_titlewidth_int = int.Parse(this.titlewidth.Substring(0, this.titlewidth.Length - 1).Trim());
                        titleWidthUnits = '%';
                    }
                    else if (this.titlewidth.EndsWith("px"))
                    {
                        m_titlewidth_int = int.Parse(this.titlewidth.Substring(0, this.titlewidth.Length - 2).Trim());
                        titleWidthUnits = 'p';
                    }
                    else//default in pixels
                    {
                        m_titlewidth_int = int.Parse(this.titlewidth);
                        titleWidthUnits = 'p';
                    }
                }
                catch (Exception e)
                {
                    m_titlewidth_int = 0;
                    titleWidthUnits = 'p';
                }
            }
        }
        void setupWidth()
        {
            if (m_width_int == -1)
            {
                try
                {
                    if (this.width.EndsWith("%"))
                    {
                        m_width_int = int.Parse(this.width.Substring(0, this.width.Length - 1).Trim());
                        widthUnits = '%';
                    }
                    else if (this.width.EndsWith("px"))
                    {
                        m_width_int = int.Parse(this.width.Substring(0, this.width.Length - 2).Trim());
                        widthUnits = 'p';
                    }
                    else//default in pixels
                    {
                        m_width_int = int.Parse(this.width);
                        widthUnits = 'p';
                    }
                }
                catch (Exception e)
                {
                    m_width_int = 24;
                }
            }
        }
        /**
         * Get the width of the title/label for this field
         * */
        public int getTitleWidth(int fieldWidth)
        {
            if (m_width_int == -1)
            {
                setupWidth();
            }
            if (m_titlewidth_int == -1)
            {
                setupTitleWidth();
            }
            if (titleWidthUnits == '%')
            {
                return (fieldWidth * m_titlewidth_int) / 100;
            }
            return MAPClient.FontUtilities.resizeHeight_X(m_titlewidth_int);
        }
        /**
         * Get the width of this field, compared to the width of its surrounding container.(If width is percentage-based, does a comparison)
         * */
        public int getWidth(int parentWidth)
        {
            if (m_width_int == -1)
            {
                setupWidth();
            }
            if (widthUnits == '%')
            {
                return (parentWidth * m_width_int) / 100;
            }
            else if (m_width_int == 0)
            {
                return parentWidth;
            }
            return MAPClient.FontUtilities.resizeWidth_X(m_width_int);
        }
        /**
         * Recompute the size of this field and the fonts used, based upon new resizing factors (overrides the ones specified in its parents.
         * */
        public void resize(double resizeWidthFactor, double resizeHeightFactor)
        {
            this.m_height_int = (int)Math.Round(this.height_int * resizeHeightFactor);
            if (getWidthUnits() != '%')
            {
                this.m_width_int = (int)Math.Round(this.width_int * resizeWidthFactor);
            }
            if (getTitleWidthUnits() != '%')
            {
                this.m_titlewidth_int = (int)Math.Round(this.titlewidth_int * resizeWidthFactor);
            }
        }
        mapColorsCType defaultColors = new mapColorsCType();
        /// <remarks/>
        public mapField()
        {
            this.italicField = false;
            this.idField = "";
            this.typeField = mapFieldType.textbox;
            this.sortlistField = false;
            this.focusableField = true;
            this.constrainttypeField = mapConstraintTypes.lookuptable;
            this.listtypeField = mapListTypes.list;
            this.fontsizeField = "10";
            this.boldField = false;
            this.alignField = mapAlign.left;
            this.aligniconField = mapAlign.left;
            this.borderField = true;
            this.readonlyField = false;
            this.allowEmptyField = true;
            this.titlewidthField = "100";
            this.autoTouchHeightField = true;
            this.visibleField = true;
            this.iconField = "";
            this.focusiconField = "";
            this.widthField = "0";
            this.positionField = mapPosition.left;
            this.clockField = false;
            this.gpsProviderField = mapGpsProviders.Satelite;
            this.systemmenuoverrideField = mapSystemMenuOverride.Default;
            this.zoomlevelField = "10";
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("fieldtrigger", IsNullable=false)]
        public mapFieldAction[] fieldactions
        {
            get
            {
                return this.fieldactionsField;
            }
            set
            {
                this.fieldactionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("fieldtrigger", IsNullable=false)]
        public mapFieldAction[] focusactions
        {
            get
            {
                return this.focusactionsField;
            }
            set
            {
                this.focusactionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("listvalue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapListValue[] listvalues
        {
            get
            {
                return this.listvaluesField;
            }
            set
            {
                this.listvaluesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("constraint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapConstraint[] constraints
        {
            get
            {
                return this.constraintsField;
            }
            set
            {
                this.constraintsField = value;
            }
        }
        
        /// <remarks/>
        public mapFields fields
        {
            get
            {
                return this.fieldsField;
            }
            set
            {
                this.fieldsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapMenuItem[] menuitems
        {
            get
            {
                return this.menuitemsField;
            }
            set
            {
                this.menuitemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapMenuItem[] contextmenus
        {
            get
            {
                return this.contextmenusField;
            }
            set
            {
                this.contextmenusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapScript fieldchanged
        {
            get
            {
                return this.fieldchangedField;
            }
            set
            {
                this.fieldchangedField = value;
            }
        }
        
        /// <remarks/>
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
                this.italicField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapFieldType.textbox)]
        public mapFieldType type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string datasource
        {
            get
            {
                return this.datasourceField;
            }
            set
            {
                this.datasourceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string datatable
        {
            get
            {
                return this.datatableField;
            }
            set
            {
                this.datatableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool sortlist
        {
            get
            {
                return this.sortlistField;
            }
            set
            {
                this.sortlistField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool focusable
        {
            get
            {
                return this.focusableField;
            }
            set
            {
                this.focusableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lookuptable
        {
            get
            {
                return this.lookuptableField;
            }
            set
            {
                this.lookuptableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lookupdatasource
        {
            get
            {
                return this.lookupdatasourceField;
            }
            set
            {
                this.lookupdatasourceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lookupdisplayfield
        {
            get
            {
                return this.lookupdisplayfieldField;
            }
            set
            {
                this.lookupdisplayfieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lookuplistfield
        {
            get
            {
                return this.lookuplistfieldField;
            }
            set
            {
                this.lookuplistfieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapConstraintTypes.lookuptable)]
        public mapConstraintTypes constrainttype
        {
            get
            {
                return this.constrainttypeField;
            }
            set
            {
                this.constrainttypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapListTypes.list)]
        public mapListTypes listtype
        {
            get
            {
                return this.listtypeField;
            }
            set
            {
                this.listtypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string maxchars
        {
            get
            {
                return this.maxcharsField;
            }
            set
            {
                this.maxcharsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        [System.ComponentModel.DefaultValueAttribute("10")]
        public string fontsize
        {
            get
            {
                return this.fontsizeField;
            }
            set
            {
                this.fontsizeField = value;
            }
        }
        
        /// <remarks/>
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
                this.boldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapAlign.left)]
        public mapAlign align
        {
            get
            {
                return this.alignField;
            }
            set
            {
                this.alignField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapAlign.left)]
        public mapAlign alignicon
        {
            get
            {
                return this.aligniconField;
            }
            set
            {
                this.aligniconField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool border
        {
            get
            {
                return this.borderField;
            }
            set
            {
                this.borderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="nonNegativeInteger")]
        public string lines
        {
            get
            {
                return this.linesField;
            }
            set
            {
                this.linesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool @readonly
        {
            get
            {
                return this.readonlyField;
            }
            set
            {
                this.readonlyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors forecolor
        {
            get
            {
                return this.forecolorField;
            }
            set
            {
                this.forecolorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool forecolorSpecified
        {
            get
            {
                return this.forecolorFieldSpecified;
            }
            set
            {
                this.forecolorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors backcolor
        {
            get
            {
                return this.backcolorField;
            }
            set
            {
                this.backcolorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool backcolorSpecified
        {
            get
            {
                return this.backcolorFieldSpecified;
            }
            set
            {
                this.backcolorFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors bordercolor
        {
            get
            {
                return this.bordercolorField;
            }
            set
            {
                this.bordercolorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bordercolorSpecified
        {
            get
            {
                return this.bordercolorFieldSpecified;
            }
            set
            {
                this.bordercolorFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors focuscolor
        {
            get
            {
                return this.focuscolorField;
            }
            set
            {
                this.focuscolorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool focuscolorSpecified
        {
            get
            {
                return this.focuscolorFieldSpecified;
            }
            set
            {
                this.focuscolorFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string emptyListSelection
        {
            get
            {
                return this.emptyListSelectionField;
            }
            set
            {
                this.emptyListSelectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool allowEmpty
        {
            get
            {
                return this.allowEmptyField;
            }
            set
            {
                this.allowEmptyField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("100")]
        public string titlewidth
        {
            get
            {
                return this.titlewidthField;
            }
            set
            {
                this.titlewidthField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string format
        {
            get
            {
                return this.formatField;
            }
            set
            {
                this.formatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="nonNegativeInteger")]
        public string height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool autoTouchHeight
        {
            get
            {
                return this.autoTouchHeightField;
            }
            set
            {
                this.autoTouchHeightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double increments
        {
            get
            {
                return this.incrementsField;
            }
            set
            {
                this.incrementsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool incrementsSpecified
        {
            get
            {
                return this.incrementsFieldSpecified;
            }
            set
            {
                this.incrementsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string icon
        {
            get
            {
                return this.iconField;
            }
            set
            {
                this.iconField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string focusicon
        {
            get
            {
                return this.focusiconField;
            }
            set
            {
                this.focusiconField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapPosition.left)]
        public mapPosition position
        {
            get
            {
                return this.positionField;
            }
            set
            {
                this.positionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string shortcut
        {
            get
            {
                return this.shortcutField;
            }
            set
            {
                this.shortcutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool clock
        {
            get
            {
                return this.clockField;
            }
            set
            {
                this.clockField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string searchurl
        {
            get
            {
                return this.searchurlField;
            }
            set
            {
                this.searchurlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapGpsProviders.Satelite)]
        public mapGpsProviders gpsProvider
        {
            get
            {
                return this.gpsProviderField;
            }
            set
            {
                this.gpsProviderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dgvisiblefield
        {
            get
            {
                return this.dgvisiblefieldField;
            }
            set
            {
                this.dgvisiblefieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dglabelfield
        {
            get
            {
                return this.dglabelfieldField;
            }
            set
            {
                this.dglabelfieldField = value;
            }
        }

        /**
         * Microsoft system menu items. Used to clear them.
         * */
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapSystemMenuOverride.Default)]
        public mapSystemMenuOverride systemmenuoverride
        {
            get
            {
                return this.systemmenuoverrideField;
            }
            set
            {
                this.systemmenuoverrideField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("10")]
        public string zoomlevel
        {
            get
            {
                return this.zoomlevelField;
            }
            set
            {
                this.zoomlevelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng
        {
            get
            {
                return this.wngField;
            }
            set
            {
                this.wngField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapFields
    {
        
        private object[] itemsField;
        
        private mapGridLayout layoutField;
        
        private string wngField;

        public void setColors(mapColorsCType defcolors)
        {
            if (itemsField != null)
            {
                for (int a = 0; a < itemsField.Length; a++)
                {
                    if (itemsField[a] is mapGrid)
                    {
                        ((mapGrid)itemsField[a]).setColors(defcolors);
                    }
                    else
                    {
                        mapField field = ((mapField)itemsField[a]);
                        field.setDefaultColors(defcolors);
                    }
                }
            }
        }

        
        /// <remarks/>
        public mapFields()
        {
            this.layoutField = mapGridLayout.vert;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("field", typeof(mapField))]
        [System.Xml.Serialization.XmlElementAttribute("grid", typeof(mapGrid))]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapGridLayout.vert)]
        public mapGridLayout layout
        {
            get
            {
                return this.layoutField;
            }
            set
            {
                this.layoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng
        {
            get
            {
                return this.wngField;
            }
            set
            {
                this.wngField = value;
            }
        }
    }

}
