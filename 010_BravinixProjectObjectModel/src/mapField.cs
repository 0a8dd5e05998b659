namespace Bravinix.ProjectObjectModel {

    using System;
    using System.Xml.Serialization;
    using Bravinix.Utils;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapField : mapGuiObject {
        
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
        [XmlArrayItem("fieldtrigger", IsNullable=false)]
        public mapFieldAction[] fieldactions {
            get {
                return this.fieldactionsField;
            }
            set {
                if (project != null && fieldactionsField != value)
                    project.dirty = true;

                this.fieldactionsField = value;
                notifyChange("fieldactionsField");
            }
        }

        /// <remarks/>
        [XmlArrayItem("fieldtrigger", IsNullable=false)]
        public mapFieldAction[] focusactions {
            get {
                return this.focusactionsField;
            }
            set {
                if (project != null && focusactionsField != value)
                    project.dirty = true;

                this.focusactionsField = value;
                notifyChange("focusactionsField");
            }
        }
        
        /// <remarks/>
        [XmlArrayItem("listvalue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapListValue[] listvalues {
            get {
                return this.listvaluesField;
            }
            set {
                if (project != null && listvaluesField != value)
                    project.dirty = true;

                this.listvaluesField = value;
                notifyChange("listvaluesField");
            }
        }
        
        /// <remarks/>
        [XmlArrayItem("constraint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapConstraint[] constraints {
            get {
                return this.constraintsField;
            }
            set {
                if (project != null && constraintsField != value)
                    project.dirty = true;

                this.constraintsField = value;
                notifyChange("constraintsField");
            }
        }
        
        /// <remarks/>
        public mapFields fields {
            get {
                return this.fieldsField;
            }
            set {
                if (project != null && (object)fieldsField != (object)value)
                    project.dirty = true;

                this.fieldsField = value;
                notifyChange("fieldsField");
            }
        }
        
        /// <remarks/>
        [XmlArrayItem("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapMenuItem[] menuitems {
            get {
                return this.menuitemsField;
            }
            set {
                if (project != null && menuitemsField != value)
                    project.dirty = true;

                this.menuitemsField = value;
                notifyChange("menuitemsField");
            }
        }
        
        /// <remarks/>
        [XmlArrayItem("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapMenuItem[] contextmenus {
            get {
                return this.contextmenusField;
            }
            set {
                if (project != null && contextmenusField != value)
                    project.dirty = true;

                this.contextmenusField = value;
                notifyChange("contextmenusField");
            }
        }
        
        /// <remarks/>
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapScript fieldchanged {
            get {
                return this.fieldchangedField;
            }
            set {
                if (project != null && (object)fieldchangedField != (object)value)
                    project.dirty = true;

                this.fieldchangedField = value;
                notifyChange("fieldchangedField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool italic {
            get {
                return this.italicField;
            }
            set {
                if (project != null && italicField != value)
                    project.dirty = true;

                this.italicField = value;
                notifyChange("italicField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string id {
            get {
                return this.idField;
            }
            set {
                if (project != null && idField != value)
                    project.dirty = true;

                this.idField = value;
                notifyChange("idField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapFieldType.textbox)]
        public mapFieldType type {
            get {
                return this.typeField;
            }
            set {
                if (project != null && typeField != value)
                    project.dirty = true;

                this.typeField = value;
                notifyChange("typeField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string datasource {
            get {
                return this.datasourceField;
            }
            set {
                if (project != null && datasourceField != value)
                    project.dirty = true;

                this.datasourceField = value;
                notifyChange("datasourceField");
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string datatable {
            get {
                return this.datatableField;
            }
            set {
                if (project != null && datatableField != value)
                    project.dirty = true;

                this.datatableField = value;
                notifyChange("datatableField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool sortlist {
            get {
                return this.sortlistField;
            }
            set {
                if (project != null && sortlistField != value)
                    project.dirty = true;

                this.sortlistField = value;
                notifyChange("sortlistField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool focusable {
            get {
                return this.focusableField;
            }
            set {
                if (project != null && focusableField != value)
                    project.dirty = true;

                this.focusableField = value;
                notifyChange("focusableField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string lookuptable {
            get {
                return this.lookuptableField;
            }
            set {
                if (project != null && lookuptableField != value)
                    project.dirty = true;

                this.lookuptableField = value;
                notifyChange("lookuptableField");
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string lookupdatasource {
            get {
                return this.lookupdatasourceField;
            }
            set {
                if (project != null && lookupdatasourceField != value)
                    project.dirty = true;

                this.lookupdatasourceField = value;
                notifyChange("lookupdatasourceField");
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string lookupdisplayfield {
            get {
                return this.lookupdisplayfieldField;
            }
            set {
                if (project != null && lookupdisplayfieldField != value)
                    project.dirty = true;

                this.lookupdisplayfieldField = value;
                notifyChange("lookupdisplayfieldField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string lookuplistfield {
            get {
                return this.lookuplistfieldField;
            }
            set {
                if (project != null && lookuplistfieldField != value)
                    project.dirty = true;

                this.lookuplistfieldField = value;
                notifyChange("lookuplistfieldField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapConstraintTypes.lookuptable)]
        public mapConstraintTypes constrainttype {
            get {
                return this.constrainttypeField;
            }
            set {
                if (project != null && constrainttypeField != value)
                    project.dirty = true;

                this.constrainttypeField = value;
                notifyChange("constrainttypeField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapListTypes.list)]
        public mapListTypes listtype {
            get {
                return this.listtypeField;
            }
            set {
                if (project != null && listtypeField != value)
                    project.dirty = true;

                this.listtypeField = value;
                notifyChange("listtypeField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute(DataType="integer")]
        public string maxchars {
            get {
                return this.maxcharsField;
            }
            set {
                if (project != null && maxcharsField != value)
                    project.dirty = true;

                this.maxcharsField = value;
                notifyChange("maxcharsField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute(DataType="positiveInteger")]
        [System.ComponentModel.DefaultValueAttribute("10")]
        public string fontsize {
            get {
                return this.fontsizeField;
            }
            set {
                if (project != null && fontsizeField != value)
                    project.dirty = true;

                this.fontsizeField = value;
                notifyChange("fontsizeField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool bold {
            get {
                return this.boldField;
            }
            set {
                if (project != null && boldField != value)
                    project.dirty = true;

                this.boldField = value;
                notifyChange("boldField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapAlign.left)]
        public mapAlign align {
            get {
                return this.alignField;
            }
            set {
                if (project != null && alignField != value)
                    project.dirty = true;

                this.alignField = value;
                notifyChange("alignField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapAlign.left)]
        public mapAlign alignicon {
            get {
                return this.aligniconField;
            }
            set {
                if (project != null && aligniconField != value)
                    project.dirty = true;

                this.aligniconField = value;
                notifyChange("aligniconField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string title {
            get {
                return this.titleField;
            }
            set {
                if (project != null && titleField != value)
                    project.dirty = true;

                this.titleField = value;
                notifyChange("titleField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool border {
            get {
                return this.borderField;
            }
            set {
                if (project != null && borderField != value)
                    project.dirty = true;

                this.borderField = value;
                notifyChange("borderField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute(DataType="nonNegativeInteger")]
        public string lines {
            get {
                return this.linesField;
            }
            set {
                if (project != null && linesField != value)
                    project.dirty = true;

                this.linesField = value;
                notifyChange("linesField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool @readonly {
            get {
                return this.readonlyField;
            }
            set {
                if (project != null && readonlyField != value)
                    project.dirty = true;

                this.readonlyField = value;
                notifyChange("readonlyField");
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                if (project != null && valueField != value)
                    project.dirty = true;

                this.valueField = value;
                notifyChange("valueField");
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public mapColors forecolor {
            get {
                return this.forecolorField;
            }
            set {
                if (project != null && forecolorField != value)
                    project.dirty = true;

                this.forecolorField = value;
                notifyChange("forecolorField");
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool forecolorSpecified {
            get {
                return this.forecolorFieldSpecified;
            }
            set {
                if (project != null && forecolorFieldSpecified != value)
                    project.dirty = true;

                this.forecolorFieldSpecified = value;
                notifyChange("forecolorFieldSpecified");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public mapColors backcolor {
            get {
                return this.backcolorField;
            }
            set {
                if (project != null && backcolorField != value)
                    project.dirty = true;

                this.backcolorField = value;
                notifyChange("backcolorField");
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool backcolorSpecified {
            get {
                return this.backcolorFieldSpecified;
            }
            set {
                if (project != null && backcolorFieldSpecified != value)
                    project.dirty = true;

                this.backcolorFieldSpecified = value;
                notifyChange("backcolorFieldSpecified");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public mapColors bordercolor {
            get {
                return this.bordercolorField;
            }
            set {
                if (project != null && bordercolorField != value)
                    project.dirty = true;

                this.bordercolorField = value;
                notifyChange("bordercolorField");
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool bordercolorSpecified {
            get {
                return this.bordercolorFieldSpecified;
            }
            set {
                if (project != null && bordercolorFieldSpecified != value)
                    project.dirty = true;

                this.bordercolorFieldSpecified = value;
                notifyChange("bordercolorFieldSpecified");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public mapColors focuscolor {
            get {
                return this.focuscolorField;
            }
            set {
                if (project != null && focuscolorField != value)
                    project.dirty = true;

                this.focuscolorField = value;
                notifyChange("focuscolorField");
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool focuscolorSpecified {
            get {
                return this.focuscolorFieldSpecified;
            }
            set {
                if (project != null && focuscolorFieldSpecified != value)
                    project.dirty = true;

                this.focuscolorFieldSpecified = value;
                notifyChange("focuscolorFieldSpecified");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string emptyListSelection {
            get {
                return this.emptyListSelectionField;
            }
            set {
                if (project != null && emptyListSelectionField != value)
                    project.dirty = true;

                this.emptyListSelectionField = value;
                notifyChange("emptyListSelectionField");
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool allowEmpty {
            get {
                return this.allowEmptyField;
            }
            set {
                if (project != null && allowEmptyField != value)
                    project.dirty = true;

                this.allowEmptyField = value;
                notifyChange("allowEmptyField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("100")]
        public string titlewidth {
            get {
                return this.titlewidthField;
            }
            set {
                if (project != null && titlewidthField != value)
                    project.dirty = true;

                this.titlewidthField = value;
                notifyChange("titlewidthField");
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string format {
            get {
                return this.formatField;
            }
            set {
                if (project != null && formatField != value)
                    project.dirty = true;

                this.formatField = value;
                notifyChange("formatField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute(DataType="nonNegativeInteger")]
        public string height {
            get {
                return this.heightField;
            }
            set {
                if (project != null && heightField != value)
                    project.dirty = true;

                this.heightField = value;
                notifyChange("heightField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool autoTouchHeight {
            get {
                return this.autoTouchHeightField;
            }
            set {
                if (project != null && autoTouchHeightField != value)
                    project.dirty = true;

                this.autoTouchHeightField = value;
                notifyChange("autoTouchHeightField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool visible {
            get {
                return this.visibleField;
            }
            set {
                if (project != null && visibleField != value)
                    project.dirty = true;

                this.visibleField = value;
                notifyChange("visibleField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public double increments {
            get {
                return this.incrementsField;
            }
            set {
                if (project != null && incrementsField != value)
                    project.dirty = true;

                this.incrementsField = value;
                notifyChange("incrementsField");
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool incrementsSpecified {
            get {
                return this.incrementsFieldSpecified;
            }
            set {
                if (project != null && incrementsFieldSpecified != value)
                    project.dirty = true;

                this.incrementsFieldSpecified = value;
                notifyChange("incrementsFieldSpecified");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string icon {
            get {
                return this.iconField;
            }
            set {
                if (project != null && iconField != value)
                    project.dirty = true;

                this.iconField = value;
                notifyChange("iconField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string focusicon {
            get {
                return this.focusiconField;
            }
            set {
                if (project != null && focusiconField != value)
                    project.dirty = true;

                this.focusiconField = value;
                notifyChange("focusiconField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string width {
            get {
                return this.widthField;
            }
            set {
                if (project != null && widthField != value)
                    project.dirty = true;

                this.widthField = value;
                notifyChange("widthField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapPosition.left)]
        public mapPosition position {
            get {
                return this.positionField;
            }
            set {
                if (project != null && positionField != value)
                    project.dirty = true;

                this.positionField = value;
                notifyChange("positionField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string shortcut {
            get {
                return this.shortcutField;
            }
            set {
                if (project != null && shortcutField != value)
                    project.dirty = true;

                this.shortcutField = value;
                notifyChange("shortcutField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool clock {
            get {
                return this.clockField;
            }
            set {
                if (project != null && clockField != value)
                    project.dirty = true;

                this.clockField = value;
                notifyChange("clockField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string searchurl {
            get {
                return this.searchurlField;
            }
            set {
                if (project != null && searchurlField != value)
                    project.dirty = true;

                this.searchurlField = value;
                notifyChange("searchurlField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapGpsProviders.Satelite)]
        public mapGpsProviders gpsProvider {
            get {
                return this.gpsProviderField;
            }
            set {
                if (project != null && gpsProviderField != value)
                    project.dirty = true;

                this.gpsProviderField = value;
                notifyChange("gpsProviderField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string dgvisiblefield {
            get {
                return this.dgvisiblefieldField;
            }
            set {
                if (project != null && dgvisiblefieldField != value)
                    project.dirty = true;

                this.dgvisiblefieldField = value;
                notifyChange("dgvisiblefieldField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string dglabelfield {
            get {
                return this.dglabelfieldField;
            }
            set {
                if (project != null && dglabelfieldField != value)
                    project.dirty = true;

                this.dglabelfieldField = value;
                notifyChange("dglabelfieldField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapSystemMenuOverride.Default)]
        public mapSystemMenuOverride systemmenuoverride {
            get {
                return this.systemmenuoverrideField;
            }
            set {
                if (project != null && systemmenuoverrideField != value)
                    project.dirty = true;

                this.systemmenuoverrideField = value;
                notifyChange("systemmenuoverrideField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("10")]
        public string zoomlevel {
            get {
                return this.zoomlevelField;
            }
            set {
                if (project != null && zoomlevelField != value)
                    project.dirty = true;

                this.zoomlevelField = value;
                notifyChange("zoomlevelField");
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                if (project != null && wngField != value)
                    project.dirty = true;

                this.wngField = value;
                notifyChange("wngField");
            }
        }
        
        [XmlIgnore()]
        public bool isSubTitle = false;
        
        [XmlIgnore()]
        public int m_titlewidth_int = -1;
        
        [XmlIgnore()]
        public int m_width_int = -1;
        
        [XmlIgnore()]
        public static int panelWidth;
        
        private char titlewidthUnits;
        
        private char widthUnits;
        

        public mapField() {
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

        [XmlIgnore()]
        public string res_title {
            get {
                return getResourceString(title);
            }
        }

        [XmlIgnore()]
        public string[] res_titles {
            get {
                return getResourceStrings(title);
            }
            set {
                title = setResourceStrings(titleField, value);
            }
        }

        [XmlIgnore()]
        public string res_value {
            get {
                return getResourceString(value);
            }
        }

        [XmlIgnore()]
        public string[] res_values {
            get {
                return getResourceStrings(value);
            }
            set {
                this.value = setResourceStrings(valueField, value);
            }
        }

        public mapField deepcopy(bool createNewId) {
            mapField newField = new mapField();
            newField.align = align;
            newField.alignicon = alignicon;
            newField.autoTouchHeight = autoTouchHeight;
            newField.backcolor = BackColor;
            newField.backcolorSpecified = backcolorSpecified;
            newField.bold = bold;
            newField.border = border;
            newField.bordercolor = BorderColor;
            newField.bordercolorSpecified = bordercolorSpecified;
            newField.clock = clock;

            newField.constraints = mapArrays.DeepCopy(constraints);
            newField.constrainttype = constrainttype;
            newField.contextmenus = mapArrays.DeepCopy(contextmenus, createNewId);
            newField.datasource = datasource;
            newField.datatable = datatable;
            newField.dglabelfield = dglabelfield;
            newField.dgvisiblefield = dgvisiblefield;
            newField.emptyListSelection = emptyListSelection;
            newField.fieldactions = mapArrays.DeepCopy(fieldactions);
            if (fieldchanged != null)
                newField.fieldchanged = fieldchanged.deepcopy();

            if (fields != null)
                newField.fields = fields.deepcopy(createNewId);

            newField.focusable = focusable;
            newField.focusactions = mapArrays.DeepCopy(focusactions);
            newField.focuscolor = FocusColor;
            newField.focuscolorSpecified = focuscolorSpecified;
            newField.focusicon = focusicon;
            newField.fontsize = fontsize;
            newField.forecolor = ForeColor;
            newField.forecolorSpecified = forecolorSpecified;
            newField.format = format;
            newField.height = height;
            newField.icon = icon;
            if (createNewId)
                newField.id = id + " Copy " + (int)(new System.Random().NextDouble() * 10000);
            else
                newField.id = id;

            newField.increments = increments;
            newField.incrementsSpecified = incrementsSpecified;
            newField.italic = italic;
            newField.lines = lines;
            newField.listtype = listtype;
            newField.listvalues = mapArrays.DeepCopy(listvalues);
            newField.lookupdatasource = lookupdatasource;
            newField.lookupdisplayfield = lookupdisplayfield;
            newField.lookuplistfield = lookuplistfield;
            newField.lookuptable = lookuptable;
            newField.maxchars = maxchars;
            newField.menuitems = mapArrays.DeepCopy(menuitems, createNewId);
            newField.position = position;
            newField.@readonly = @readonly;
            newField.searchurl = searchurl;
            newField.sortlist = sortlist;
            newField.title = project.copyResourceStrings(title);
            newField.titlewidth = titlewidth;
            newField.type = type;
            newField.value = project.copyResourceStrings(value);
            newField.visible = visible;
            newField.width = width;
            newField.gpsProvider = gpsProvider;
            newField.shortcut = shortcut;
            newField.systemmenuoverride = systemmenuoverride;
            newField.zoomlevel = zoomlevel;
            newField.project = project;
            return newField;
        }
        public static mapField createDefaultTitle(mapObject parent) {
            mapField newField = new mapField();
            newField._parent = parent;
            newField.align = mapAlign.center;
            newField.bold = true;
            newField.fontsize = "12";
            newField.italic = true;
            newField.value = "[SubTitle]";
            newField.@readonly = true;
            newField.datatable = parent.getGrid() == null ? "" : parent.getGrid().table;
            newField.setParentReferences(parent, parent.project);
            newField.isSubTitle = true;
            return newField;
        }

        public mapField(string title, mapColors backColor, mapObject p) : this() {
            type = type;
            backcolor = backColor;
            this.title = title;
            this.border = true;
            this.autoTouchHeight = true;
            _parent = p;
            project = mParent.project;
            visible = true;
            focusable = true;
        }

        public override string getTableName() {
            return datatable;
        }
        public bool checkIdExists(string newid) {
            if (newid == id) return true;

            // check also children field ids
            if (fields != null && fields.Items != null) {
                foreach (var fld in fields.Items) {
                    mapField f = fld as mapField;
                    if (f != null && f.checkIdExists(newid)) return true;
                }
            }
            return false;
        }
        internal void checkFieldIdsUnique(System.Collections.Generic.HashSet<string> names, System.Collections.Generic.List<string> duplicates) {
            if (type == mapFieldType.separator || IsEmpty(id)) return;

            if (names.Contains(id)) duplicates.Add(id);
            else names.Add(id);

            // check also children field ids
            if (fields != null && fields.Items != null) {
                foreach (var fld in fields.Items) {
                    if (fld is mapField) {
                        mapField f = (mapField)fld;
                        f.checkFieldIdsUnique(names, duplicates);
                    }
                }
            }
        }
        public mapField findFieldId(string fldid) {
            if (id == fldid) return this;
            // check also children field ids
            if (fields != null && fields.Items != null) {
                foreach (var fld in fields.Items) {
                    mapField f = (fld as mapField)?.findFieldId(fldid);
                    if (f != null) return f;
                }
            }
            return null;
        }

        /**
            Always call the getId for database Fields 
            as it is only setuniqueId that sets an id if 
            it is not set. Also use setUniqueId for list and signature widgets
        */
        public string getId() {
            if (!IsEmpty(id)) return id;

            setUniqueId();
            return id;
        }
        /***
         * Called by getId.
         * Also set for non-database types as for signature or list widgets
         */
        public void setUniqueId() {
            int i = 1;
            string nid = null;

            if (!IsEmpty(id))
                nid = id;
            if (!IsEmpty(datasource)) {
                id = datasource;
                nid = id;
            } else if (nid == null)
                nid = type.ToString();

            string newid = nid;
            mapTabs tabs = getTabs();
            if (tabs == null) {
                mapHeader header = (mapHeader)this.mParent.mParent;
                while (!header.checkFieldIdUnique(newid, this)) {
                    i++;
                    newid = nid + i;
                }
                id = newid;
                return;
            }
            while (!tabs.checkFieldIdUnique(newid, this)) {
                i++;
                newid = nid + i;
            }

            id = newid;
        }

        public bool checkIdExists(string newid, mapField owner, System.Collections.Generic.HashSet<string> names) {
            try {
                if (owner != this && newid == id && id != "") {
                    return true;
                }
                if (names.Contains(newid) && newid != "") {
                    return true;
                }
                names.Add(id);
                if (fields != null && fields.checkIdExists(newid, owner, names)) {
                    return true;
                }
            } catch (Exception) {
            }
            return false;
        }

        public String Valuedatasource {
            get {
                if (type == mapFieldType.list) return lookupdatasource;
                return datasource;
            }
        }

        public override void DeleteMe() {
            throw new Exception();
        }

        [XmlIgnore()]
        public string[] ParentFieldNames => getScreenFieldNames();
        internal override bool Check(string prefix, System.Collections.Generic.List<CheckError> errors, bool reset) {
            bool retval = false;
            if (reset) {
                wng = null;
                ignoredWarnings = null;
            }
            if (fieldactions != null) {
                foreach (mapFieldAction action in fieldactions) {
                    retval |= action.Check(prefix, errors, reset);

                }
            }
            if (focusactions != null) {
                foreach (mapFieldAction action in focusactions) {
                    retval |= action.Check(prefix, errors, reset);

                }
            }
            retval |= CheckError.CheckInt(prefix, this, fontsize, "fontsize", errors);
            retval |= CheckError.CheckInt(prefix, this, maxchars, "maxchars", errors);
            retval |= CheckError.CheckInt(prefix, this, lines, "lines", errors);

            if (titlewidth != null && width != null && !titlewidth.StartsWith("0") && type != mapFieldType.label &&
                type != mapFieldType.panel && type != mapFieldType.button &&
                !titlewidth.EndsWith("%") && width.EndsWith("%") && titlewidth_int > width_int * panelWidth / 100) {
                addError(errors, new CheckError(103, prefix, this, getId(), " Label width is larger than Field width."
                    , CheckError.Types.Warning, getId()
                ));
            }

            bool forms = false;
            bool isPk = false;
            if (datasource != null || datatable != null) {
                if (datatable != null && type != mapFieldType.button && type != mapFieldType.panel && type != mapFieldType.separator) {

                    mapTable t = getApplication().metadata.findTable(datatable);
                    if (t != null) {
                        // is pk ?
                        if (t.name + "." + t.getPrimaryKeys_Concat() == datasource) {
                            isPk = true;
                        }

                        forms = t.type == tableTypes.RowObject;
                    }
                }
            }
            if (isPk && (type != mapFieldType.textbox && type != mapFieldType.date && type != mapFieldType.datetime && type != mapFieldType.time && type != mapFieldType.label)) {
                retval |= addError(errors, new CheckError(119, prefix, this, "pk field " + datasource, "pk field should be a label, text, date, datetime, or time field", CheckError.Types.Error, getId()));
            }

            if (type == mapFieldType.list) {
                if (listtype == mapListTypes.editablelist || listtype == mapListTypes.combo || listtype == mapListTypes.search) {
                    switch (constrainttype) {
                        case mapConstraintTypes.lookuptable:
                            if (Misc.IsEmpty(lookuptable) && IsEmpty(listvalues)) {
                                retval |= addError(errors, new CheckError(120, prefix, this, "Lookuptable, List Values", "not set"
                                    , CheckError.Types.Error, "One of List Values or lookuptable & lookupfield must be set"));
                            }
                            if (!Misc.IsEmpty(lookuptable) && !IsEmpty(listvalues)) {
                                retval |= addError(errors, new CheckError(121, prefix, this, "Lookuptable, List Values", "set"
                                    , CheckError.Types.Error, "Only one of List Values and Lookuptable  must be set"));
                            }
                            if (!Misc.IsEmpty(lookuptable)) {
                                if (!getApplication().FindLookuptable(lookuptable))
                                    retval |= addError(errors, new CheckError(122, prefix, this, "lookuptable", "no table found for lookuptable "
                                        , CheckError.Types.Error, lookuptable));

                                if (Misc.IsEmpty(lookupdatasource))
                                    retval |= addError(errors, new CheckError(123, prefix, this, "lookupdatasource", "not set"
                                        , CheckError.Types.Error, null));
                                else if (!getApplication().FindLookupTableField(lookupdatasource))
                                    retval |= addError(errors, new CheckError(124, prefix, this, "lookupdatasource", "field not found in " + lookuptable
                                        , CheckError.Types.Error, lookupdatasource));

                                if (!Misc.IsEmpty(lookupdisplayfield) && !getApplication().FindLookupTableField(lookupdisplayfield))
                                    retval |= addError(errors, new CheckError(136, prefix, this, "lookupdisplayfield", "field not found in " + lookuptable
                                        , CheckError.Types.Error, lookupdisplayfield));
                            }
                            if (constraints != null) {
                                foreach (mapConstraint c in constraints) {
                                    retval |= c.Check(prefix, errors, reset);
                                }
                            }
                            break;
                        case mapConstraintTypes.linktolistfield:
                            if (lookuplistfield == null)
                                retval |= addError(errors, new CheckError(179, prefix, this, "lookuplist", "no list field referenced"
                                    , CheckError.Types.Error, ""));
                            if (lookuplistfield != null) {
                                mapField lookupfield = getOption().tabs.findFieldId(lookuplistfield);
                                if (lookupfield == null)
                                    retval |= addError(errors, new CheckError(175, prefix, this, "lookup list", "list field not found"
                                        , CheckError.Types.Error, lookuplistfield));
                                else if (lookupfield.type != mapFieldType.list)
                                    retval |= addError(errors, new CheckError(176, prefix, this, "lookup list", "linked list field is not a list"
                                        , CheckError.Types.Error, lookuplistfield));
                            }

                            if (Misc.IsEmpty(lookuptable))
                                retval |= addError(errors, new CheckError(120, prefix, this, "Lookuptable", "not set"
                                    , CheckError.Types.Error, "One of List Values or lookuptable & lookupfield must be set"));
                            else {
                                mapTable t = getApplication().metadata.findTable(lookuptable);
                                if (t == null)
                                    retval |= addError(errors, new CheckError(122, prefix, this, "lookuptable", "no table found for lookuptable "
                                        , CheckError.Types.Error, lookuptable));

                                if (Misc.IsEmpty(lookupdatasource))
                                    retval |= addError(errors, new CheckError(123, prefix, this, "lookupdatasource", "not set"
                                        , CheckError.Types.Error, null));
                                else if (t != null) {
                                    if (t.FindField(lookupdatasource) == null)
                                        retval |= addError(errors, new CheckError(124, prefix, this, "lookupdatasource", "field not found in " + lookuptable
                                            , CheckError.Types.Error, datasource));

                                    if (!Misc.IsEmpty(lookupdisplayfield) && t.FindField(lookupdisplayfield) == null)
                                        retval |= addError(errors, new CheckError(177, prefix, this, "lookupdisplayfield", "field not found in " + lookuptable
                                            , CheckError.Types.Error, lookupdisplayfield));
                                }
                            }
                            break;
                    }
                } else if (listtype == mapListTypes.online && Misc.IsEmpty(searchurl)) {
                    retval |= addError(errors, new CheckError(120, prefix, this, "Search Url", "not set"
                        , CheckError.Types.Error, "Search Url should be set for a list of type 'online'"));
                }

                if (menuitems != null) {
                    foreach (mapMenuItem menuitem in menuitems) {
                        retval |= menuitem.Check(prefix, errors, reset);
                    }
                }
            } else if (type == mapFieldType.panel) {
                // keep track of position right/left/center fields
                if (fields != null && fields.Items != null && fields.Items.Length > 0) {
                    // set the width's generously
                    int leftwidth = 0;
                    int centerwidth = panelWidth / 2;
                    int rightwidth = panelWidth / 2;
                    int totalWidth = panelWidth;

                    foreach (mapObject fld in fields.Items) {
                        retval |= fld.Check(prefix, errors, reset);
                        if (fld is mapField) {
                            mapField f = (mapField)fld;
                            if (f.position == mapPosition.right) {
                                totalWidth -= f.calcwidth(panelWidth, f.width_int);
                                if (totalWidth < rightwidth && rightwidth > panelWidth / 2) {
                                    retval |= addError(errors, new CheckError(141, prefix, this, "fields with position right are overlapping with center fields"
                                        , ""
                                        , CheckError.Types.Warning, null));

                                } else if (totalWidth < leftwidth && leftwidth > 0) {
                                    retval |= addError(errors, new CheckError(141, prefix, this, "fields with position right aer overlapping with left fields"
                                        , ""
                                        , CheckError.Types.Warning, null));

                                }
                            } else if (f.position == mapPosition.center) {
                                centerwidth -= f.calcwidth(panelWidth, f.width_int) / 2;
                                if (leftwidth > 0 && centerwidth < leftwidth) {
                                    retval |= addError(errors, new CheckError(141, prefix, this, "fields with position center are overlapping with left fields"
                                         , ""
                                         , CheckError.Types.Warning, null));
                                }
                                rightwidth += f.calcwidth(panelWidth, f.width_int) / 2;
                                if (totalWidth < panelWidth && rightwidth > totalWidth) {
                                    retval |= addError(errors, new CheckError(141, prefix, this, "fields with position center are overlapping with right fields"
                                        , ""
                                        , CheckError.Types.Warning, null));
                                }
                            } else if (f.position == mapPosition.left) {
                                leftwidth += f.calcwidth(panelWidth, f.width_int);
                                if (leftwidth > centerwidth && centerwidth < panelWidth / 2) {
                                    retval |= addError(errors, new CheckError(141, prefix, this, "fields with position left are overlapping with center fields"
                                        , ""
                                        , CheckError.Types.Warning, null));

                                } else if (leftwidth > totalWidth && totalWidth < panelWidth) {
                                    retval |= addError(errors, new CheckError(141, prefix, this, "fields with position left are overlapping with right fields"
                                        , ""
                                        , CheckError.Types.Warning, null));

                                }
                            }
                        }
                    }
                }
            } else if (type == mapFieldType.real) {
                if (project.localized) {
                    foreach (mapLanguageResource lang in project.languages) {
                        string langValue = lang.getResourceString(value, lang.id);

                        if (!Misc.IsEmpty(value))
                            retval |= CheckError.CheckReal(prefix, this, langValue, "value", errors);
                    }
                } else {
                    if (!Misc.IsEmpty(value))
                        retval |= CheckError.CheckReal(prefix, this, value, "value", errors);
                }
            } else if (type == mapFieldType.integer) {
                if (project.localized) {
                    foreach (mapLanguageResource lang in project.languages) {
                        string langValue = lang.getResourceString(value, lang.id);
                        if (!Misc.IsEmpty(value))
                            retval |= CheckError.CheckInt(prefix, this, langValue, "value", errors);

                    }
                } else {
                    if (!Misc.IsEmpty(value))
                        retval |= CheckError.CheckInt(prefix, this, value, "value", errors);
                }
            }
            if (type != mapFieldType.separator && type != mapFieldType.label && !isSubTitle && type != mapFieldType.button && type != mapFieldType.panel) {
                if (datasource != null || datatable != null) {
                    if (!IsEmpty(datatable)) {
                        mapTable t = getApplication().metadata.findTable(datatable);
                        if (t == null) {
                            retval |= addError(errors, new CheckError(125, prefix, this, "datatable not found " + datatable, "", CheckError.Types.Error, datatable));
                        } else if (datasource == null) {
                            retval |= addError(errors, new CheckError(126, prefix, this, "table is defined but the table datafield is not defined for field " + datasource + datasource, "", CheckError.Types.Warning, datasource));
                        } else {
                            if (!t.IsFieldPresent(datasource)) {
                                retval |= addError(errors, new CheckError(127, prefix, this, "field not found in " + datatable, "", CheckError.Types.Error, datasource));
                            }
                        }
                    } else {
                        retval |= addError(errors, new CheckError(128, prefix, this, "datatable not defined for field " + datasource + datasource, "", CheckError.Types.Warning, datasource));
                    }
                }
            }
            if (isPk && type != mapFieldType.label && !@readonly) {
                mapTable t = getApplication().metadata.findTable(datatable);
                if (!forms && !(getParentOption().mParent is mapApplication))
                    retval |= addError(errors, new CheckError(129, prefix, this, "field: ", "pk field should be readonly except in Find screens", CheckError.Types.Error, getId()));
            }
            retval |= mapProject.doCheckScript(fieldchanged, "", errors);

            if (menuitems != null) {
                foreach (mapMenuItem menuitem in menuitems) {
                    retval |= menuitem.Check(prefix, errors, reset);
                }
            }
            if (contextmenus != null) {
                foreach (mapMenuItem menuitem in contextmenus) {
                    retval |= menuitem.Check(prefix, errors, reset);
                }
            }
            return retval;
        }

        public static void getClickMenuItems(System.Collections.Generic.List<mapActionTypes> actiontypes, bool addStandardItems, mapField field, mapObject parent) {
            mapFieldType ty = (mapFieldType)(-1);
            if (field != null)
                ty = field.type;
            foreach (mapActionTypes a in Enum.GetValues(typeof(mapActionTypes))) {
                if (actiontypes.Contains(a)) continue; // an action's other names give its value again
                string s = a.ToString().ToLower();
                if (s == "readbarcode") {
                    if (ty == mapFieldType.textbox || ty == mapFieldType.label || ty == mapFieldType.integer || ty == mapFieldType.list) {
                        actiontypes.Add(a);
                    }
                } else if (s.StartsWith("gps")) {
                    if (ty == mapFieldType.gpslocation) {
                        actiontypes.Add(a);
                    }
                } else if (s.StartsWith("image")) {
                    if (ty == mapFieldType.image) {
                        actiontypes.Add(a);
                    }
                } else if (s.StartsWith("phone")) {
                    if (ty == mapFieldType.phone) {
                        actiontypes.Add(a);
                    }
                } else if (s.StartsWith("email")) {
                    if (ty == mapFieldType.email) {
                        actiontypes.Add(a);
                    }
                } else if (s.StartsWith("media")) {
                    if (ty == mapFieldType.audio) {
                        actiontypes.Add(a);
                    }
                } else if (s.StartsWith("openinbrowser")) {
                    if (ty == mapFieldType.textbox) {
                        actiontypes.Add(a);
                    }

                } else if (s.StartsWith("video")) {
                    if (ty == mapFieldType.video) {
                        actiontypes.Add(a);
                    }
                } else if (s.StartsWith("signature")) {
                    if (ty == mapFieldType.signature) {
                        actiontypes.Add(a);
                    }
                } else if (s.StartsWith("map")) {
                    if (ty == mapFieldType.map) {
                        actiontypes.Add(a);
                    }
                } else if (s.StartsWith("geocode") || s.StartsWith("reverse_geocode") || s.StartsWith("scanrfid")) {
                    if (ty == mapFieldType.textbox) {
                        actiontypes.Add(a);
                    }
                }
                else if (addStandardItems) {
                    if(parent==null || !(parent is mapApplication) || (a != mapActionTypes.Close && a!=mapActionTypes.Next && a!=mapActionTypes.Previous && a!=mapActionTypes.HideRecord))
                        actiontypes.Add(a);
                }
            }

        }

        [XmlIgnore()]
        public mapTab parentTab {
            get {
                return (mapTab)_parent;
            }
            set {
                _parent = value;
            }
        }

        public override string ToString() {
            if (mParent is mapFields) {
                String t = project.getResourceString(title);
                return "Field#" + getArrayPosition(((mapFields)mParent).Items) + (IsEmpty(t) ? "" : t) + (id == null ? "" : " (" + id + ")");
            } else if (mParent is mapTab) {
                return "Subtitle";
            } else {
                String t = project.getResourceString(title);
                return t + " (" + datasource + ")";
            }
        }

        internal void addChildFields(System.Collections.Generic.List<mapField> list) {
            if (fields != null && fields.Items != null) {
                foreach (var fld in fields.Items) {
                    if (fld is mapField) {
                        mapField f = (mapField)fld;
                        if (f.type == mapFieldType.panel) {
                            f.addChildFields(list);
                            continue;
                        }
                        list.Add(f);
                    }
                }
            }
        }
        internal void addChildFieldIds(System.Collections.Generic.List<string> list) {
            if (fields != null && fields.Items != null) {
                foreach (var fld in fields.Items) {
                    if (fld is mapField) {
                        mapField f = (mapField)fld;
                        if (f.type == mapFieldType.panel) {
                            f.addChildFieldIds(list);
                            continue;
                        }
                        if (!IsEmpty(f.id))
                            list.Add(f.id);
                    }
                }
            }
        }

        [XmlIgnore()]
        public override mapColors ForeColor {
            get {
                if (forecolorSpecified) {
                    return forecolor;
                }
                return ((mapGuiObject)mParent).ForeColor;
            }
            set {
                if (value == ((mapGuiObject)mParent).ForeColor) {
                    forecolorSpecified = false;
                } else {
                    forecolorSpecified = true;
                    forecolor = value;
                }
            }
        }

        [XmlIgnore()]
        public override mapColors BackColor {
            get {
                if (backcolorSpecified) {
                    return backcolor;
                }
                if (this.mParent.mParent is mapHeader) {
                    return ((mapGuiObject)this.mParent.mParent).BackColor;
                }
                return ((mapGuiObject)mParent).BackColor;
            }
            set {
                if (value == ((mapGuiObject)_parent).BackColor) {
                    backcolorSpecified = false;
                } else {
                    backcolorSpecified = true;
                    backcolor = value;
                }
            }
        }
        [XmlIgnore()]
        public override mapColors BorderColor {
            get {
                if (bordercolorSpecified) {
                    return bordercolor;
                }
                return ((mapGuiObject)mParent).BorderColor;
            }
            set {
                if (value == ((mapGuiObject)mParent).BorderColor) {
                    bordercolorSpecified = false;
                } else {
                    bordercolorSpecified = true;
                    bordercolor = value;
                }
            }
        }

        [XmlIgnore()]
        public override mapColors FocusColor {
            get {
                if (focuscolorSpecified) {
                    return focuscolor;
                }
                return ((mapGuiObject)mParent).FocusColor;
            }
            set {
                if (value == ((mapGuiObject)mParent).FocusColor) {
                    focuscolorSpecified = false;
                } else {
                    focuscolorSpecified = true;
                    focuscolor = value;
                }
            }

        }

        public char getTitleWidthUnits() {
            setupTitleWidth();
            return titlewidthUnits;
        }

        [XmlIgnore()]
        public int titlewidth_int {
            get {
                setupTitleWidth();
                return m_titlewidth_int;
            }
            set {
                m_titlewidth_int = value;
                setupTitleWidth();
            }
        }
        internal static void s_setupWidth(ref String p_width, ref int p_width_int, ref char p_widthUnits) {
            if (p_width == null) {
                p_width_int = 50;
                return;
            }
            try {
                if (p_width.EndsWith("%")) {
                    p_width_int = Int32.Parse(p_width.Substring(0, p_width.Length - 1).Trim());
                    p_widthUnits = '%';
                } else if (p_width.EndsWith("px")) {
                    p_width_int = Int32.Parse(p_width.Substring(0, p_width.Length - 2).Trim());
                    p_widthUnits = 'p';
                } else {
                    p_width_int = Int32.Parse(p_width);
                    p_widthUnits = 'p';
                }
            } catch (Exception) {
                p_width_int = 50;
            }
        }
        private void setupWidth() {
            s_setupWidth(ref widthField, ref m_width_int, ref widthUnits);
        }

        private void setupTitleWidth() {
            s_setupWidth(ref titlewidthField, ref m_titlewidth_int, ref titlewidthUnits);
        }

        public char getWidthUnits() {
            setupWidth();
            return widthUnits;
        }

        /// <summary>
        /// This field's height in pixels
        /// </summary>
        public int height_int {
            get {
                if (height == null || height == "")
                    return 0;
                return int.Parse(height);
            }
        }
        /// <summary>
        /// This field's text font size, in pixels
        /// </summary>
        public int fontsize_int {
            get {
                return (int)Math.Round(Convert.ToInt32(fontsize) * MapGlobal.BB_WM_fontscaling);
            }
        }
        /// <summary>
        /// Get the width of the title/label for this field
        /// </summary>
        public int getTitleWidth(int fieldWidth) {
            setupTitleWidth();
            if (titlewidthUnits == '%')
                return (fieldWidth * m_titlewidth_int) / 100;
            return (int)Math.Round(m_titlewidth_int * MapGlobal.resizeHeightFactor);
        }
        /// <summary>
        /// Get the width of this field, compared to the width of its surrounding container.(If width is percentage-based, does a comparison)
        /// </summary>
        public int getWidth(int parentWidth) {
            setupWidth();
            if (widthUnits == '%')
                return (parentWidth * m_width_int) / 100;
            else if (m_width_int == 0)
                return parentWidth;
            return (int)Math.Round(m_width_int * MapGlobal.resizeWidthFactor);
        }

        mapColorsCType defaultColors = new mapColorsCType();
        /// <summary>
        /// Get the colors specified by the parent objects of this field
        /// </summary>
        public mapColorsCType getDefaultColors() {
            return defaultColors;
        }
        /// <summary>
        /// Set the colors specified by the parent objects of this field. Affects all child fields.
        /// </summary>
        public void setDefaultColors(mapColorsCType colors) {
            defaultColors = colors;
            if (fields != null && fields.Items != null) {
                foreach (var fld in fields.Items) {
                    if (fld is mapField)
                        ((mapField)fld).setDefaultColors(colors);
                }
            }
        }
        /// <summary>
        /// Get the colors specified by this field (or the MAP globals that this field inherits from)
        /// </summary>
        public mapColorsCType getColors() {
            return new mapColorsCType(new mapColorsCType(forecolorSpecified ? forecolor : MapGlobal.forecolor, backcolorSpecified ? backcolor : MapGlobal.backcolor
                    , bordercolorSpecified ? bordercolor : MapGlobal.bordercolor, focuscolorSpecified ? focuscolor : MapGlobal.focuscolor), this.defaultColors);
        }

        [XmlIgnore()]
        public int width_int {
            get {
                setupWidth();
                return m_width_int;
            }
            set {
                m_width_int = value;
                setupWidth();
            }
        }

        public int calcwidth(int parentWidth, int def) {
            setupWidth();
            int w;
            bool isPixel = widthUnits == 'p';
            if (width == null || width == "" || (isPixel && m_width_int == 0)) {
                w = def;
            } else if (!isPixel) {
                w = parentWidth * width_int / 100;
            } else {
                w = m_width_int;
            }
            return w;
        }

        public int calctitlewidth(int parentWidth, int def) {
            setupTitleWidth();
            int w;
            bool isPixel = titlewidthUnits == 'p';
            if (titlewidth == null || titlewidth == "") {
                w = def;
            } else if (!isPixel) {
                w = parentWidth * titlewidth_int / 100;
            } else {
                w = m_titlewidth_int;
            }
            return w;
        }

        public override void getResourceStrings(System.Collections.Generic.List<string> resourceids, bool create) {
            String s;
            s = addResourceString(resourceids, title, create);
            if (title != null && !title.Equals(s)) title = s;
            if (type == mapFieldType.image) {
                if (value != null && value.StartsWith("res_")) {
                    String s2 = project.languages[0].getResourceString(value);
                    project.languages[0].removeResource(value);
                    value = s2;
                }
            } else {
                s = addResourceString(resourceids, value, create);
                if (value != null && !value.Equals(s)) value = s;
            }
            if (fields != null) {
                fields.getResourceStrings(resourceids, create);
            }
            if (fieldactions != null) {
                foreach (mapFieldAction action in fieldactions) {
                    action.getResourceStrings(resourceids, create);
                }
            }
            if (focusactions != null) {
                foreach (mapFieldAction action in focusactions) {
                    action.getResourceStrings(resourceids, create);
                }
            }
            if (menuitems != null) {
                foreach (mapMenuItem menuitem in menuitems) {
                    menuitem.getResourceStrings(resourceids, create);
                }
            }
            if (contextmenus != null) {
                foreach (mapMenuItem menuitem in contextmenus) {
                    menuitem.getResourceStrings(resourceids, create);
                }
            }
        }

        public override void removeResourceStrings(bool remove) {
            String s = deleteResourceString(title, remove);
            if (title != null && !title.Equals(s)) title = s;
            if (type == mapFieldType.image) {
                if (value != null && value.StartsWith("res_")) {
                    String s2 = project.languages[0].getResourceString(value);
                    project.languages[0].removeResource(value);
                    value = s2;
                }
            } else {
                s = deleteResourceString(value, remove);
                if (value != null && !value.Equals(s)) value = s;
            }
            if (fields != null) {
                fields.removeResourceStrings(remove);
            }
            if (fieldactions != null) {
                foreach (mapFieldAction action in fieldactions) {
                    action.removeResourceStrings(remove);
                }
            }
            if (focusactions != null) {
                foreach (mapFieldAction action in focusactions) {
                    action.removeResourceStrings(remove);
                }
            }
            if (menuitems != null) {
                foreach (mapMenuItem menuitem in menuitems) {
                    menuitem.removeResourceStrings(remove);
                }
            }
            if (contextmenus != null) {
                foreach (mapMenuItem menuitem in contextmenus) {
                    menuitem.removeResourceStrings(remove);
                }
            }
        }

        public override void setParentReferences(mapObject p, mapProject project) {
            this._parent = p;
            this.project = project;
            if (type == mapFieldType.media) type = mapFieldType.audio;
            if (fields != null) {
                fields.setParentReferences(this, project);
            }
            if (fieldactions != null) {
                foreach (mapFieldAction action in fieldactions) {
                    action.setParentReferences(this, project);
                }
            }
            if (focusactions != null) {
                foreach (mapFieldAction action in focusactions) {
                    action.setParentReferences(this, project);
                }
            }
            if (listvalues != null) {
                foreach (mapListValue value in listvalues) {
                    value.setParentReferences(this, project);
                }
                if (constrainttype != mapConstraintTypes.listvalues) {
                    constrainttype = mapConstraintTypes.listvalues;
                }
            }
            if (constraints != null) {
                foreach (mapConstraint constraint in constraints) {
                    constraint.setParentReferences(this, project);
                }
            }
            if (datatable == null && datasource != null && datasource.IndexOf('.') != -1) {
                String[] split = datasource.Split(new char[] { '.' });
                datatable = split[0];
            }
            if (menuitems != null) {
                foreach (mapMenuItem menuitem in menuitems) {
                    menuitem.setParentReferences(this, project);
                }
            }
            if (contextmenus != null) {
                foreach (mapMenuItem menuitem in contextmenus) {
                    menuitem.setParentReferences(this, project);
                }
            }

            if (fieldchanged != null) {
                fieldchanged.setParentReferences(this, "fieldchanged");
                fieldchanged.ScriptTitle = ToString() + " FieldChanged";
            }
            // normalize field change scripts
            // by moving all fieldchanged scripts to separate 
            // triggers that follow the other triggers
            if (fieldchanged != null) {
                mapFieldAction lastAction = new mapFieldAction();
                lastAction.action = new mapAction[1];
                lastAction.@operator = mapOperators.always;
                mapAction action = new mapAction();
                lastAction.action[0] = action;
                action.action = mapActionTypes.Script;
                action.script = fieldchanged;
                this.fieldchanged = null;
                this.fieldactions = mapArrays.InsertAtEnd(fieldactions, lastAction);
                lastAction.setParentReferences(this);
            }
        }
        public override void getScripts(System.Collections.Generic.List<mapScript> scripts) {
            if (fieldactions != null) {
                foreach (mapFieldAction action in fieldactions) {
                    action.getScripts(scripts);
                }
            }
            if (menuitems != null) {
                foreach (mapMenuItem mi in menuitems) {
                    mi.getScripts(scripts);
                }
            }
            if (focusactions != null) {
                foreach (mapFieldAction action in focusactions) {
                    action.getScripts(scripts);
                }
            }
            addScript(scripts, fieldchanged);
            if (fields != null && fields.Items != null) {
                foreach (mapObject o in fields.Items) {
                    if (o is mapGrid) {
                        mapGrid og = (mapGrid)o;
                        og.getScripts(scripts);
                    } else {
                        ((mapField)o).getScripts(scripts);
                    }
                }
            }
        }

        public bool doesConstrainUseFieldId(String fdlid) {
            if (constraints == null) return false;
            foreach (mapConstraint con in constraints) {
                if (con.constraintfield == fdlid) {
                    return true;
                }
            }
            return false;
        }
    }
}
