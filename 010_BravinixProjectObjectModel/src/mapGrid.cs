namespace Bravinix.ProjectObjectModel {
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using Bravinix.DBMetadata;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using Bravinix.Utils;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapGrid : mapGuiObject {
        private mapColorsCType cellscolorField;
        
        private mapCellsFont cellsfontField;
        
        private mapCellsFont hdrfontField;
        
        private mapColorsCType hdrcolorField;
        
        private mapColumn[] columnsField;
        
        private mapOption[] formsField;
        
        private mapAction[] menuactionsField;
        
        private mapFieldAction[] fieldactionsField;
        
        private mapFieldAction[] focusactionsField;
        
        private mapFieldAction[] rowactionsField;
        
        private mapScript selectionchangedField;
        
        private mapScript onDisplayField;
        
        private mapMenuItem[] contextmenusField;
        
        private mapMenuItem[] menuitemsField;

        private mapChartColor[] chartcolorsField;

        private mapChartLine[] chartlinesField;

        private string tableField;
        
        private string fieldchangedscriptField;
        
        private string selectionchangedscriptField;
        
        private string rowsField;
        
        private mapPosition positionField;
        
        private bool vertcellborderField;
        
        private bool visibleField;
        
        private string widthField;
        
        private mapGridLayout layoutField;

        private mapChartType charttypeField;

        private string charttargetField;

        private bool displayxscaleField;

        private bool displayyscaleField;

        private bool showlegendField;

        private string chartlabelfieldField;

        private string legendlabelField;

        private string xaxislabelField;

        private string yaxislabelField;

        private string chartwidthField;

        private string chartheightField;

        private string chartxscaleField;

        private string chartxincrementField;

        private string chartyscaleField;

        private string chartyincrementField;

        private string onDisplayScriptField;
        
        private string shortcutField;
        
        private mapSystemMenuOverride systemmenuoverrideField;
        
        private string wngField;
        
        private string idField;
        
        private string horizspanField;
        
        private bool autoTouchHeightField;
        
        private string labeltableField;
        
        private string labelselectrowfieldField;
        
        private string labelparentvaluefieldField;
        
        public static int MAXROWS = 12;

        public int horizspan_int {
            get {
                if (this.horizspan == null || this.horizspan == "")
                    return 0;
                return int.Parse(this.horizspan);
            }
        }

        public int rows_int {
            get {
                int rows = 0;
                if (!string.IsNullOrEmpty(this.rows))
                    rows = int.Parse(this.rows);
                return rows;
            }
        }

        public mapGrid() {
            this.rowsField = "0";
            this.positionField = mapPosition.left;
            this.vertcellborderField = true;
            this.visibleField = true;
            this.layoutField = mapGridLayout.vert;
            this.charttypeField = mapChartType.bar;
            this.displayxscaleField = false;
            this.displayyscaleField = false;
            this.showlegendField = false;
            this.systemmenuoverrideField = mapSystemMenuOverride.Default;
            this.horizspanField = "1";
            this.autoTouchHeightField = true;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapColorsCType cellscolor {
            get {
                return this.cellscolorField;
            }
            set {
                if ((this.project != null) 
                            && (this.cellscolorField != value)) {
                    this.project.dirty = true;
                }
                this.cellscolorField = value;
                this.notifyChange("cellscolorField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapCellsFont cellsfont {
            get {
                return this.cellsfontField;
            }
            set {
                if ((this.project != null) 
                            && (this.cellsfontField != value)) {
                    this.project.dirty = true;
                }
                this.cellsfontField = value;
                this.notifyChange("cellsfontField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapCellsFont hdrfont {
            get {
                return this.hdrfontField;
            }
            set {
                if ((this.project != null) 
                            && (this.hdrfontField != value)) {
                    this.project.dirty = true;
                }
                this.hdrfontField = value;
                this.notifyChange("hdrfontField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapColorsCType hdrcolor {
            get {
                return this.hdrcolorField;
            }
            set {
                if ((this.project != null) 
                            && (this.hdrcolorField != value)) {
                    this.project.dirty = true;
                }
                this.hdrcolorField = value;
                this.notifyChange("hdrcolorField");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("column", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapColumn[] columns {
            get {
                return this.columnsField;
            }
            set {
                if ((this.project != null) 
                            && (this.columnsField != value)) {
                    this.project.dirty = true;
                }
                this.columnsField = value;
                this.notifyChange("columnsField");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("option", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapOption[] forms {
            get {
                return this.formsField;
            }
            set {
                if ((this.project != null) 
                            && (this.formsField != value)) {
                    this.project.dirty = true;
                }
                this.formsField = value;
                this.notifyChange("formsField");
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("action", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapAction[] menuactions {
            get {
                return this.menuactionsField;
            }
            set {
                if ((this.project != null) 
                            && (this.menuactionsField != value)) {
                    this.project.dirty = true;
                }
                this.menuactionsField = value;
                this.notifyChange("menuactionsField");
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("fieldtrigger", IsNullable=false)]
        public mapFieldAction[] fieldactions {
            get {
                return this.fieldactionsField;
            }
            set {
                if ((this.project != null) 
                            && (this.fieldactionsField != value)) {
                    this.project.dirty = true;
                }
                this.fieldactionsField = value;
                this.notifyChange("fieldactionsField");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("fieldtrigger", IsNullable=false)]
        public mapFieldAction[] focusactions {
            get {
                return this.focusactionsField;
            }
            set {
                if ((this.project != null) 
                            && (this.focusactionsField != value)) {
                    this.project.dirty = true;
                }
                this.focusactionsField = value;
                this.notifyChange("focusactionsField");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("fieldtrigger", IsNullable=false)]
        public mapFieldAction[] rowactions {
            get {
                return this.rowactionsField;
            }
            set {
                if ((this.project != null) 
                            && (this.rowactionsField != value)) {
                    this.project.dirty = true;
                }
                this.rowactionsField = value;
                this.notifyChange("rowactionsField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapScript selectionchanged {
            get {
                return this.selectionchangedField;
            }
            set {
                if ((this.project != null) 
                            && (this.selectionchangedField != value)) {
                    this.project.dirty = true;
                }
                this.selectionchangedField = value;
                this.notifyChange("selectionchangedField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapScript onDisplay {
            get {
                return this.onDisplayField;
            }
            set {
                if ((this.project != null) 
                            && (this.onDisplayField != value)) {
                    this.project.dirty = true;
                }
                this.onDisplayField = value;
                this.notifyChange("onDisplayField");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapMenuItem[] contextmenus {
            get {
                return this.contextmenusField;
            }
            set {
                if ((this.project != null)
                            && (this.contextmenusField != value)) {
                    this.project.dirty = true;
                }
                this.contextmenusField = value;
                this.notifyChange("contextmenusField");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapMenuItem[] menuitems {
            get {
                return this.menuitemsField;
            }
            set {
                if ((this.project != null)
                            && (this.menuitemsField != value)) {
                    this.project.dirty = true;
                }
                this.menuitemsField = value;
                this.notifyChange("menuitemsField");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("color", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapChartColor[] chartcolors {
            get {
                return this.chartcolorsField;
            }
            set {
                if ((this.project != null)
                            && (this.chartcolorsField != value)) {
                    this.project.dirty = true;
                }
                this.chartcolorsField = value;
                this.notifyChange("chartcolorsField");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("column", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapChartLine[] chartlines {
            get {
                return this.chartlinesField;
            }
            set {
                if ((this.project != null)
                            && (this.chartlinesField != value)) {
                    this.project.dirty = true;
                }
                this.chartlinesField = value;
                this.notifyChange("chartlinesField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string table {
            get {
                return this.tableField;
            }
            set {
                if ((this.project != null) 
                            && (this.tableField != value)) {
                    this.project.dirty = true;
                }
                this.tableField = value;
                this.notifyChange("tableField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fieldchangedscript {
            get {
                return this.fieldchangedscriptField;
            }
            set {
                if ((this.project != null) 
                            && (this.fieldchangedscriptField != value)) {
                    this.project.dirty = true;
                }
                this.fieldchangedscriptField = value;
                this.notifyChange("fieldchangedscriptField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string selectionchangedscript {
            get {
                return this.selectionchangedscriptField;
            }
            set {
                if ((this.project != null) 
                            && (this.selectionchangedscriptField != value)) {
                    this.project.dirty = true;
                }
                this.selectionchangedscriptField = value;
                this.notifyChange("selectionchangedscriptField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string rows {
            get {
                return this.rowsField;
            }
            set {
                if ((this.project != null) 
                            && (this.rowsField != value)) {
                    this.project.dirty = true;
                }
                this.rowsField = value;
                this.notifyChange("rowsField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapPosition.left)]
        public mapPosition position {
            get {
                return this.positionField;
            }
            set {
                if ((this.project != null) 
                            && (this.positionField != value)) {
                    this.project.dirty = true;
                }
                this.positionField = value;
                this.notifyChange("positionField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool vertcellborder {
            get {
                return this.vertcellborderField;
            }
            set {
                if ((this.project != null) 
                            && (this.vertcellborderField != value)) {
                    this.project.dirty = true;
                }
                this.vertcellborderField = value;
                this.notifyChange("vertcellborderField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool visible {
            get {
                return this.visibleField;
            }
            set {
                if ((this.project != null) 
                            && (this.visibleField != value)) {
                    this.project.dirty = true;
                }
                this.visibleField = value;
                this.notifyChange("visibleField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string width {
            get {
                return this.widthField;
            }
            set {
                if ((this.project != null) 
                            && (this.widthField != value)) {
                    this.project.dirty = true;
                }
                this.widthField = value;
                this.notifyChange("widthField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapGridLayout.vert)]
        public mapGridLayout layout {
            get {
                return this.layoutField;
            }
            set {
                if ((this.project != null) 
                            && (this.layoutField != value)) {
                    this.project.dirty = true;
                }
                this.layoutField = value;
                this.notifyChange("layoutField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapChartType.bar)]
        public mapChartType charttype {
            get {
                return this.charttypeField;
            }
            set {
                if ((this.project != null)
                            && (this.charttypeField != value)) {
                    this.project.dirty = true;
                }
                this.charttypeField = value;
                this.notifyChange("charttypeField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string charttarget {
            get {
                return this.charttargetField;
            }
            set {
                if ((this.project != null)
                            && (this.charttargetField != value)) {
                    this.project.dirty = true;
                }
                this.charttargetField = value;
                this.notifyChange("charttargetField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool displayxscale {
            get {
                return this.displayxscaleField;
            }
            set {
                if ((this.project != null)
                            && (this.displayxscaleField != value)) {
                    this.project.dirty = true;
                }
                this.displayxscaleField = value;
                this.notifyChange("displayxscaleField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool displayyscale {
            get {
                return this.displayyscaleField;
            }
            set {
                if ((this.project != null)
                            && (this.displayyscaleField != value)) {
                    this.project.dirty = true;
                }
                this.displayyscaleField = value;
                this.notifyChange("displayyscaleField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool showlegend {
            get {
                return this.showlegendField;
            }
            set {
                if ((this.project != null)
                            && (this.showlegendField != value)) {
                    this.project.dirty = true;
                }
                this.showlegendField = value;
                this.notifyChange("showlegendField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string chartlabelfield {
            get {
                return this.chartlabelfieldField;
            }
            set {
                if ((this.project != null)
                            && (this.chartlabelfieldField != value)) {
                    this.project.dirty = true;
                }
                this.chartlabelfieldField = value;
                this.notifyChange("chartlabelfieldField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string legendlabel {
            get {
                return this.legendlabelField;
            }
            set {
                if ((this.project != null)
                            && (this.legendlabelField != value)) {
                    this.project.dirty = true;
                }
                this.legendlabelField = value;
                this.notifyChange("legendlabelField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xaxislabel {
            get {
                return this.xaxislabelField;
            }
            set {
                if ((this.project != null)
                            && (this.xaxislabelField != value)) {
                    this.project.dirty = true;
                }
                this.xaxislabelField = value;
                this.notifyChange("xaxislabelField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string yaxislabel {
            get {
                return this.yaxislabelField;
            }
            set {
                if ((this.project != null)
                            && (this.yaxislabelField != value)) {
                    this.project.dirty = true;
                }
                this.yaxislabelField = value;
                this.notifyChange("yaxislabelField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string chartwidth {
            get {
                return this.chartwidthField;
            }
            set {
                if ((this.project != null)
                            && (this.chartwidthField != value)) {
                    this.project.dirty = true;
                }
                this.chartwidthField = value;
                this.notifyChange("chartwidthField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string chartheight {
            get {
                return this.chartheightField;
            }
            set {
                if ((this.project != null)
                            && (this.chartheightField != value)) {
                    this.project.dirty = true;
                }
                this.chartheightField = value;
                this.notifyChange("chartheightField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string chartxscale {
            get {
                return this.chartxscaleField;
            }
            set {
                if ((this.project != null)
                            && (this.chartxscaleField != value)) {
                    this.project.dirty = true;
                }
                this.chartxscaleField = value;
                this.notifyChange("chartxscaleField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string chartxincrement {
            get {
                return this.chartxincrementField;
            }
            set {
                if ((this.project != null)
                            && (this.chartxincrementField != value)) {
                    this.project.dirty = true;
                }
                this.chartxincrementField = value;
                this.notifyChange("chartxincrementField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string chartyscale {
            get {
                return this.chartyscaleField;
            }
            set {
                if ((this.project != null)
                            && (this.chartyscaleField != value)) {
                    this.project.dirty = true;
                }
                this.chartyscaleField = value;
                this.notifyChange("chartyscaleField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string chartyincrement {
            get {
                return this.chartyincrementField;
            }
            set {
                if ((this.project != null)
                            && (this.chartyincrementField != value)) {
                    this.project.dirty = true;
                }
                this.chartyincrementField = value;
                this.notifyChange("chartyincrementField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string onDisplayScript {
            get {
                return this.onDisplayScriptField;
            }
            set {
                if ((this.project != null) 
                            && (this.onDisplayScriptField != value)) {
                    this.project.dirty = true;
                }
                this.onDisplayScriptField = value;
                this.notifyChange("onDisplayScriptField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string shortcut {
            get {
                return this.shortcutField;
            }
            set {
                if ((this.project != null) 
                            && (this.shortcutField != value)) {
                    this.project.dirty = true;
                }
                this.shortcutField = value;
                this.notifyChange("shortcutField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapSystemMenuOverride.Default)]
        public mapSystemMenuOverride systemmenuoverride {
            get {
                return this.systemmenuoverrideField;
            }
            set {
                if ((this.project != null) 
                            && (this.systemmenuoverrideField != value)) {
                    this.project.dirty = true;
                }
                this.systemmenuoverrideField = value;
                this.notifyChange("systemmenuoverrideField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                if ((this.project != null) 
                            && (this.wngField != value)) {
                    this.project.dirty = true;
                }
                this.wngField = value;
                this.notifyChange("wngField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                if ((this.project != null) 
                            && (this.idField != value)) {
                    this.project.dirty = true;
                }
                this.idField = value;
                this.notifyChange("idField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        [System.ComponentModel.DefaultValueAttribute("1")]
        public string horizspan {
            get {
                return this.horizspanField;
            }
            set {
                if ((this.project != null) 
                            && (this.horizspanField != value)) {
                    this.project.dirty = true;
                }
                this.horizspanField = value;
                this.notifyChange("horizspanField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool autoTouchHeight {
            get {
                return this.autoTouchHeightField;
            }
            set {
                if ((this.project != null) 
                            && (this.autoTouchHeightField != value)) {
                    this.project.dirty = true;
                }
                this.autoTouchHeightField = value;
                this.notifyChange("autoTouchHeightField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string labeltable {
            get {
                return this.labeltableField;
            }
            set {
                if ((this.project != null) 
                            && (this.labeltableField != value)) {
                    this.project.dirty = true;
                }
                this.labeltableField = value;
                this.notifyChange("labeltableField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string labelselectrowfield {
            get {
                return this.labelselectrowfieldField;
            }
            set {
                if ((this.project != null) 
                            && (this.labelselectrowfieldField != value)) {
                    this.project.dirty = true;
                }
                this.labelselectrowfieldField = value;
                this.notifyChange("labelselectrowfieldField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string labelparentvaluefield {
            get {
                return this.labelparentvaluefieldField;
            }
            set {
                if ((this.project != null) 
                            && (this.labelparentvaluefieldField != value)) {
                    this.project.dirty = true;
                }
                this.labelparentvaluefieldField = value;
                this.notifyChange("labelparentvaluefieldField");
            }
        }
        
        public mapGrid deepcopy(bool createNewId)
        {
            mapGrid newobj = new mapGrid();
            if (cellscolor != null) { newobj.cellscolor = cellscolor.deepcopy(); }
            if (cellsfont != null) { newobj.cellsfont = cellsfont.deepcopy(); }
            if (hdrcolor != null) { newobj.hdrcolor = hdrcolor.deepcopy(); }
            if (hdrfont != null) { newobj.hdrfont = hdrfont.deepcopy(); }
            newobj.columns = mapArrays.DeepCopy(columns, createNewId);
            newobj.contextmenus = mapArrays.DeepCopy(contextmenus, createNewId);
            newobj.fieldactions = mapArrays.DeepCopy(fieldactions);
            newobj.focusactions = mapArrays.DeepCopy(focusactions);
            newobj.forms = mapArrays.DeepCopy(forms, createNewId);
            if (createNewId)
            {
                newobj.id = id + " Copy " + ((int)(new Random().NextDouble() * 10000)).ToString();
            }
            else
            {
                newobj.id = id;
            }
            newobj.labelselectrowfield = labelselectrowfield;
            newobj.labelparentvaluefield = labelparentvaluefield;
            newobj.labeltable = labeltable;
            newobj.layout = layout;
            newobj.menuactions = mapArrays.DeepCopy(menuactions);
            newobj.menuitems = mapArrays.DeepCopy(menuitems, createNewId);
            newobj.rowactions = mapArrays.DeepCopy(rowactions);
            newobj.rows = rows;
            if (selectionchanged != null) { newobj.selectionchanged = selectionchanged.deepcopy(); }
            if (onDisplay != null) { newobj.onDisplay = onDisplay.deepcopy(); }
            newobj.onDisplayScript = onDisplayScript;
            newobj.position = position;
            newobj.width = width;
            newobj.visible = visible;
            newobj.shortcut = shortcut;
            newobj.charttype = charttype;
            newobj.charttarget = charttarget;
            newobj.displayxscale = displayxscale;
            newobj.displayyscale = displayyscale;
            newobj.showlegend = showlegend;
            newobj.chartlabelfield = chartlabelfield;
            newobj.legendlabel = legendlabel;
            newobj.xaxislabel = xaxislabel;
            newobj.yaxislabel = yaxislabel;
            newobj.chartwidth = chartwidth;
            newobj.chartheight = chartheight;
            newobj.chartxscale = chartxscale;
            newobj.chartxincrement = chartxincrement;
            newobj.chartyscale = chartyscale;
            newobj.chartyincrement = chartyincrement;
            newobj.table = table;
            return (newobj);
        }

        public override bool hasTableName()
        {
            return true;
        }
        
        public bool isTopLevel
        {
            get
            {
                return (((mapObject)this.mParent).mParent.mParent.mParent.mParent is mapApplication);
            }
        }

        public bool sharesScreenWithOtherFields
        {
            get
            {
                return (((mapFields)mParent).Items.Length > 1);
            }
        }

        public override void DeleteMe()
        {
            
        }
        
        public bool isDetail()
        {
            if (table != null)
            {
                mapTable t = getApplication().metadata.findTable(table);
                if (t != null)
                {
                    return false; // top level grid
                }
            }
            return true;
        }
        
        public void getTableNames(List<string> tablenames)
        {
            if (!tablenames.Contains(table))
            {
                tablenames.Add(table);
            }
            // Loop backwards all the sibling tables (higher level grids)
            mapGrid grid = null;
            try
            {
                grid = ((mapObject)mParent).getGrid();
            }
            catch (Exception)
            {
            }
            while (grid != null)
            {
                mapTable t = grid.getApplication().metadata.findTable(grid.table);
                if (t == null)
                {
                    MessageBox.Show("Grid table " + grid.table + " not found");
                    return;
                }
                if (!tablenames.Contains(t.name))
                {
                    tablenames.Add(t.name);
                }
                // get child table names
                grid.getTableNames(tablenames);
                grid = ((mapObject)grid.mParent).getGrid();
            }
            // now load any table names set through app level actions
            getApplication().metadata.addRowObjectNames(tablenames);
        }
        
        public void getTableNamesForGrid(List<string> tablenames)
        {
            // populate the list of table names that are accessible from this grid
            if (isDetail())
            {
                mapGrid grid = null;
                try
                {
                    grid = (mapGrid)((mapObject)mParent).mParent.mParent.mParent.mParent;
                }
                catch (Exception)
                {
                }
                if (grid == null)
                {   // is a screen grid
                    getApplication().metadata.getMainSecondaryTableNames(tablenames);
                }
                else
                {
                    while (grid != null)
                    {
                        mapTable t = grid.getApplication().metadata.findTable(grid.table);
                        if (t == null)
                        {
                            MessageBox.Show("Grid table " + grid.table + " not found");
                            return;
                        }
                        t.getDetailTableNames(tablenames);
                        if (!grid.isDetail())
                        {
                            tablenames.Add(t.name);
                            break;
                        }
                        grid = ((mapObject)grid.mParent).mParent.mParent.mParent.mParent as mapGrid;
                    }
                }
            }
            else
            {   // is a screen grid
                getApplication().metadata.getMainSecondaryTableNames(tablenames);
            }
            // now load any table names set through app level actions
            getApplication().metadata.addRowObjectNames(tablenames);
        }
        
        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            bool error = false;
            if (reset)
            {
                wng = null;
                ignoredWarnings = null;
            }
            if (columns == null || columns.Length == 0)
            {
                error |= addError(errors, new CheckError(135, prefix, this, "columns", "not set", CheckError.Types.Error));
            }
            else
            {
                char widthtype = ' ';
                for (int cnt = 0; cnt < columns.Length; cnt++)
                {
                    mapColumn col = columns[cnt];
                    error |= col.Check(prefix, errors, reset);
                    if (layout == mapGridLayout.vert)
                    {   // absolute column positioning
                        if (col.width_int == 0)
                            continue;
                        if (widthtype == ' ')
                        {
                            if (col.width.EndsWith("%")) widthtype = '%';
                            else widthtype = 'p';
                        }
                    }
                    System.Drawing.Rectangle r = col.getRectangle();
                    for (int cnt1 = 0; cnt1 < cnt; cnt1++)
                    {
                        mapColumn col1 = columns[cnt1];
                        if (col1.xpos != null && col1.xpos != "0" && r.IntersectsWith(col1.getRectangle()))
                        {
                            error |= addError(errors, new CheckError(136, prefix, this, "column " + col.ToString(), "intersects with " + col1.ToString(), CheckError.Types.Warning));
                        }
                    }
                }
            }
            if (Misc.IsEmpty(table))
            {
                error |= addError(errors, new CheckError(137, prefix, this, "table", "not set", CheckError.Types.Error));
            }
            if (forms == null || forms.Length == 0)
            {
                error |= addError(errors, new CheckError(138, prefix, this, "forms", "not set", CheckError.Types.Warning));
            }
            else
            {
                foreach (mapOption opt in forms)
                {
                    error |= opt.Check(prefix, errors, reset);
                }
            }
            if (fieldactions != null)
            {
                foreach (mapFieldAction ft in fieldactions)
                {
                    error |= ft.Check(prefix, errors, reset);
                }
            }
            if (rowactions != null)
            {
                foreach (mapFieldAction ft in rowactions)
                {
                    error |= ft.Check(prefix, errors, reset);
                }
            }
            if (focusactions != null)
            {
                foreach (mapFieldAction ft in focusactions)
                {
                    error |= ft.Check(prefix, errors, reset);
                }
            }
            if (contextmenus != null)
            {
                foreach (mapMenuItem mi in contextmenus)
                {
                    error |= mi.Check(prefix, errors, reset);
                }
            }
            if (menuitems != null)
            {
                foreach (mapMenuItem mi in menuitems)
                {
                    error |= mi.Check(prefix, errors, reset);
                }
            }
            
            return (error);
        }
        
        public override string getTableName()
        {
            return (table);
        }

        public void LoadGrid(string tbl)
        {
            mapTable mt = getApplication().metadata.findTable(tbl);
            List<string> fl = new List<string>();
            mt.AddTableFieldNames(fl, true, false);
            int cnt = 0;
            mapColumn[] collist;
            if (fl.Count > 5)
            {
                collist = new mapColumn[5];
            }
            else
            {
                collist = new mapColumn[fl.Count];
            }
            table = tbl;
            if (fl.Count == 0)
            {
                mapColumn c = new mapColumn();
                c.label = "Title";
                c.width = "50";
                c.setParentReferences(this);
                columns = new mapColumn[] { c };
                return;
            }
            foreach (string f in fl)
            {
                if (cnt >= 5)
                    break;
                mapColumn c = new mapColumn();
                if (f.Contains("."))
                {
                    c.label = f.Substring(f.IndexOf(".") + 1);
                }
                else
                {
                    c.label = f;
                }
                c.field = f;
                c.setParentReferences(this);
                collist[cnt] = c;
                c.cellborder = new mapCellBorder();
                c.cellborder.topborder = false;
                c.cellborder.leftborder = false;
                c.cellborder.bottomborder = true;
                c.cellborder.rightborder = true;
                c.cellborderfocus = new mapCellBorder();
                c.cellborderfocus.topborder = false;
                c.cellborderfocus.leftborder = false;
                c.cellborderfocus.bottomborder = true;
                c.cellborderfocus.rightborder = true;
                int pos, w;
                if (fl.Count < 5)
                {
                    pos = (100 / fl.Count) * cnt;
                }
                else
                {
                    pos = 20 * cnt;
                }
                if (fl.Count < 5)
                {
                    w = (100 / fl.Count);
                }
                else
                {
                    w = 20;
                }
                c.xpos = pos + "%";
                c.width = w + "%";
                cnt++;
            }
            columns = collist;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public mapApplication parentApplication
        {
            get
            {
                return (mapApplication)mParent;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public mapGuiObject parentScreenPanel
        {
            get
            {
                if (mParent is mapGuiObject)
                {
                    return (mapGuiObject)mParent;
                }
                return null;
            }
        }

        public override string ToString()
        {
            return "Grid:"+((id == null) ? ((table == null) ? "" : table) : id);
        }

        public override void getResourceStrings(List<string> resourceids, bool create)
        {
            // get forms strings
            if (forms != null)
            {
                foreach (mapOption opt in forms)
                {
                    opt.getResourceStrings(resourceids, create);
                }
            }
            if (contextmenus != null)
            {
                foreach (mapMenuItem mi in contextmenus)
                {
                    mi.getResourceStrings(resourceids, create);
                }
            }
            if (menuitems != null)
            {
                foreach (mapMenuItem mi in menuitems)
                {
                    mi.getResourceStrings(resourceids, create);
                }
            }
            if (fieldactions != null)
            {
                foreach (mapFieldAction ft in fieldactions)
                {
                    ft.getResourceStrings(resourceids, create);
                }
            }
            if (focusactions != null)
            {
                foreach (mapFieldAction ft in focusactions)
                {
                    ft.getResourceStrings(resourceids, create);
                }
            }
            if (rowactions != null)
            {
                foreach (mapFieldAction ft in rowactions)
                {
                    ft.getResourceStrings(resourceids, create);
                }
            }
            if (columns != null)
            {
                foreach (mapColumn ft in columns)
                {
                    ft.getResourceStrings(resourceids, create);
                }
            }
        }

        public override void removeResourceStrings(bool remove)
        {
            if (forms != null)
            {
                foreach (mapOption opt in forms)
                {
                    opt.removeResourceStrings(remove);
                }
            }
            if (contextmenus != null)
            {
                foreach (mapMenuItem mi in contextmenus)
                {
                    mi.removeResourceStrings(remove);
                }
            }
            if (menuitems != null)
            {
                foreach (mapMenuItem mi in menuitems)
                {
                    mi.removeResourceStrings(remove);
                }
            }
            if (fieldactions != null)
            {
                foreach (mapFieldAction ft in fieldactions)
                {
                    ft.removeResourceStrings(remove);
                }
            }
            if (focusactions != null)
            {
                foreach (mapFieldAction ft in focusactions)
                {
                    ft.removeResourceStrings(remove);
                }
            }
            if (rowactions != null)
            {
                foreach (mapFieldAction ft in rowactions)
                {
                    ft.removeResourceStrings(remove);
                }
            }
            if (columns != null)
            {
                foreach (mapColumn ft in columns)
                {
                    ft.removeResourceStrings(remove);
                }
            }
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            mapGrid[] grids = p.getGrids();
            int nextid = getNextID(grids, table);
            this.project = project;
            if (IsEmpty(id))
            {
                if (nextid > 1)
                {
                    id = table + "." + nextid.ToString();
                }
                else
                {
                    id = table;
                }
            }
            if (fieldchangedscript != null)
            {
                mapFieldAction fa = new mapFieldAction();
                fa.action = new mapAction[1];
                mapAction aa = new mapAction();
                fa.action[0] = aa;
                fa.@operator = mapOperators.always;
                aa.action = mapActionTypes.Script;
                aa.script = new mapScript();
                aa.script.script = fieldchangedscript;
                aa.script.type = mapScriptType.talrovik;
                fieldchangedscript = null;
                fieldactions = mapArrays.InsertAtEnd<mapFieldAction>(fieldactions, fa);
                aa.script.ScriptTitle = "Field Changed";
                aa.script.setParentReferences(this, "fieldchanged");
            }
            if (onDisplay != null)
            {
                onDisplay.setParentReferences(this, "onDisplay");
            }
            if (forms != null)
            {
                foreach (mapOption opt in forms)
                {
                    opt.setParentReferences(this, project);
                }
            }
            if (contextmenus != null)
            {
                foreach (mapMenuItem mi in contextmenus)
                {
                    mi.setParentReferences(this, project);
                }
            }
            if (menuitems != null)
            {
                foreach (mapMenuItem mi in menuitems)
                {
                    mi.setParentReferences(this, project);
                }
            }
            if (fieldactions != null)
            {
                foreach (mapFieldAction ft in fieldactions)
                {
                    ft.setParentReferences(this, project);
                }
            }
            if (focusactions != null)
            {
                foreach (mapFieldAction ft in focusactions)
                {
                    ft.setParentReferences(this, project);
                }
            }
            if (rowactions != null)
            {
                foreach (mapFieldAction ft in rowactions)
                {
                    ft.setParentReferences(this, project);
                }
            }
            if (columns != null)
            {
                foreach (mapColumn ft in columns)
                {
                    ft.setParentReferences(this, project);
                }
            }
            if (cellsfont != null)
            {
                cellsfont.setParentReferences(this, project);
            }
            if (cellscolor != null)
            {
                cellscolor.setParentReferences(this, project);
            }
            if (hdrfont != null)
            {
                hdrfont.setParentReferences(this, project);
            }
            if (hdrcolor != null)
            {
                hdrcolor.setParentReferences(this, project);
            }
            if (id == null)
            {
                id = table;
            }
        }
        
        private int getNextID(mapGrid[] grids, string fieldName)
        {
            int nextID = 1;
            if (grids.Length == 0)
            {
                return 0;
            }
            int gridID = 0;
            foreach (mapGrid mf in grids)
            {
                if (mf.id == null)
                {
                    continue;
                }
                string crit = Regex.Replace(mf.id, "[.0-9]", "");
                if (crit.Equals(fieldName))
                {
                    string val = Regex.Replace(mf.id, "[^0-9]", "");
                    int.TryParse(val, out gridID);
                    if (gridID > nextID)
                    {
                        nextID = gridID;
                    }
                }
            }
            if (nextID < 1)
            {
                nextID = 1;
            }
            return nextID + 1;
        }
        
        public override void getScripts(List<mapScript> scripts)
        {
            if (forms != null)
            {
                foreach (mapOption opt in forms)
                {
                    opt.getScripts(scripts);
                }
            }
            if (fieldactions != null)
            {
                foreach (mapFieldAction ft in fieldactions)
                {
                    ft.getScripts(scripts);
                }
            }
            if (rowactions != null)
            {
                foreach (mapFieldAction ft in rowactions)
                {
                    ft.getScripts(scripts);
                }
            }
            if (focusactions != null)
            {
                foreach (mapFieldAction ft in focusactions)
                {
                    ft.getScripts(scripts);
                }
            }
            addScript(scripts, onDisplay);
            if (menuitems != null)
            {
                foreach (mapMenuItem mi in menuitems)
                {
                    mi.getScripts(scripts);
                }
            }
            if (contextmenus != null)
            {
                foreach (mapMenuItem mi in contextmenus)
                {
                    mi.getScripts(scripts);
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override mapColors ForeColor
        {
            get
            {
                if (cellscolor != null)
                {
                    return cellscolor.ForeColor;
                }
                else if (mParent is mapApplication)
                {
                    return MapGlobal.forecolor;
                }
                else
                {
                    return ((mapGuiObject)mParent).ForeColor;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override mapColors BackColor
        {
            get
            {
                if (cellscolor != null)
                {
                    return cellscolor.BackColor;
                }
                else if (mParent is mapApplication)
                {
                    return MapGlobal.backcolor;
                }
                else
                {
                    return ((mapGuiObject)mParent).BackColor;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override mapColors BorderColor
        {
            get
            {
                if (cellscolor != null)
                {
                    return cellscolor.BorderColor;
                }
                else if (mParent is mapApplication)
                {
                    return MapGlobal.bordercolor;
                }
                else
                {
                    return ((mapGuiObject)mParent).BorderColor;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override mapColors FocusColor
        {
            get
            {
                if (cellscolor != null)
                {
                    return cellscolor.FocusColor;
                }
                else if (mParent is mapApplication)
                {
                    return MapGlobal.focuscolor;
                }
                else
                {
                    return ((mapGuiObject)_parent).FocusColor;
                }
            }
        }
    }
}
