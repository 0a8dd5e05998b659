namespace Bravinix.ProjectObjectModel {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapGrid {
        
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

        private bool resized;

        private char widthUnits;

        private int m_width_int = -1;

        private int m_horizspan_int = -1;
        
        public static int MAXROWS = 12;

        /// <remarks/>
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
        
          public void setupWidth(){
          }
        
          public char getWidthUnits( ){
          setupWidth( );
          return this.widthUnits;
          }
        
          public void resize( ){
          if ( this.resized ) return;
          this.resized = true;
          double rh = MAPClient.FontUtilities.ResizeHeightFactor;
          double rw = MAPClient.FontUtilities.ResizeWidthFactor;
          // scale width
          if ( getWidthUnits( ) != '%' ) {
          this.m_width_int = (int)System.Math.Round(this.width_int * rw);
          }
          foreach (mapColumn c in this.columns) {
          c.resize( rw, rh );
          }
          }
        
          public int getGridWidth( int parentWidth ){
          if ( widthUnits == '%' ) {
          return parentWidth * this.width_int / 100;
          }{
          return this.width_int;
          }
          }
        
          public int width_int { 
        
          get{
          setupWidth( );
          return this.m_width_int;
          }
        
          }

        public int horizspan_int { 

          get{
          if ( this.m_horizspan_int == -1 ){
          if (this.horizspan == null || this.horizspan == "") {
          this.m_horizspan_int =  0;
          } else {
              this.m_horizspan_int = int.Parse(this.horizspan);
          }
          }
          return this.m_horizspan_int;
          }
        
          }

        public void setColors(mapColorsCType defcolors) {
        }

        public int rows_int { 
        
          get{
          int rows = 0;
          if ( !string.IsNullOrEmpty(this.rows) )
          rows = int.Parse(this.rows);
          return rows;
          }
        
          }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapColorsCType cellscolor {
            get {
                return this.cellscolorField;
            }
            set {
                this.cellscolorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapCellsFont cellsfont {
            get {
                return this.cellsfontField;
            }
            set {
                this.cellsfontField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapCellsFont hdrfont {
            get {
                return this.hdrfontField;
            }
            set {
                this.hdrfontField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapColorsCType hdrcolor {
            get {
                return this.hdrcolorField;
            }
            set {
                this.hdrcolorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("column", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapColumn[] columns {
            get {
                return this.columnsField;
            }
            set {
                this.columnsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("option", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapOption[] forms {
            get {
                return this.formsField;
            }
            set {
                this.formsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapAction[] menuactions {
            get {
                return this.menuactionsField;
            }
            set {
                this.menuactionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("fieldtrigger", IsNullable = false)]
        public mapFieldAction[] fieldactions {
            get {
                return this.fieldactionsField;
            }
            set {
                this.fieldactionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("fieldtrigger", IsNullable = false)]
        public mapFieldAction[] focusactions {
            get {
                return this.focusactionsField;
            }
            set {
                this.focusactionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("fieldtrigger", IsNullable = false)]
        public mapFieldAction[] rowactions {
            get {
                return this.rowactionsField;
            }
            set {
                this.rowactionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapScript selectionchanged {
            get {
                return this.selectionchangedField;
            }
            set {
                this.selectionchangedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapScript onDisplay {
            get {
                return this.onDisplayField;
            }
            set {
                this.onDisplayField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapMenuItem[] contextmenus {
            get {
                return this.contextmenusField;
            }
            set {
                this.contextmenusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapMenuItem[] menuitems {
            get {
                return this.menuitemsField;
            }
            set {
                this.menuitemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("color", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapChartColor[] chartcolors {
            get {
                return this.chartcolorsField;
            }
            set {
                this.chartcolorsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("column", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapChartLine[] chartlines {
            get {
                return this.chartlinesField;
            }
            set {
                this.chartlinesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fieldchangedscript {
            get {
                return this.fieldchangedscriptField;
            }
            set {
                this.fieldchangedscriptField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string selectionchangedscript {
            get {
                return this.selectionchangedscriptField;
            }
            set {
                this.selectionchangedscriptField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string rows {
            get {
                return this.rowsField;
            }
            set {
                this.rowsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapPosition.left)]
        public mapPosition position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool vertcellborder {
            get {
                return this.vertcellborderField;
            }
            set {
                this.vertcellborderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool visible {
            get {
                return this.visibleField;
            }
            set {
                this.visibleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapGridLayout.vert)]
        public mapGridLayout layout {
            get {
                return this.layoutField;
            }
            set {
                this.layoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapChartType.bar)]
        public mapChartType charttype {
            get {
                return this.charttypeField;
            }
            set {
                this.charttypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string charttarget {
            get {
                return this.charttargetField;
            }
            set {
                this.charttargetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool displayxscale {
            get {
                return this.displayxscaleField;
            }
            set {
                this.displayxscaleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool displayyscale {
            get {
                return this.displayyscaleField;
            }
            set {
                this.displayyscaleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool showlegend {
            get {
                return this.showlegendField;
            }
            set {
                this.showlegendField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string chartlabelfield {
            get {
                return this.chartlabelfieldField;
            }
            set {
                this.chartlabelfieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string legendlabel {
            get {
                return this.legendlabelField;
            }
            set {
                this.legendlabelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xaxislabel {
            get {
                return this.xaxislabelField;
            }
            set {
                this.xaxislabelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string yaxislabel {
            get {
                return this.yaxislabelField;
            }
            set {
                this.yaxislabelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string chartwidth {
            get {
                return this.chartwidthField;
            }
            set {
                this.chartwidthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string chartheight {
            get {
                return this.chartheightField;
            }
            set {
                this.chartheightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string chartxscale {
            get {
                return this.chartxscaleField;
            }
            set {
                this.chartxscaleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string chartxincrement {
            get {
                return this.chartxincrementField;
            }
            set {
                this.chartxincrementField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string chartyscale {
            get {
                return this.chartyscaleField;
            }
            set {
                this.chartyscaleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string chartyincrement {
            get {
                return this.chartyincrementField;
            }
            set {
                this.chartyincrementField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string onDisplayScript {
            get {
                return this.onDisplayScriptField;
            }
            set {
                this.onDisplayScriptField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string shortcut {
            get {
                return this.shortcutField;
            }
            set {
                this.shortcutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapSystemMenuOverride.Default)]
        public mapSystemMenuOverride systemmenuoverride {
            get {
                return this.systemmenuoverrideField;
            }
            set {
                this.systemmenuoverrideField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                this.wngField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        [System.ComponentModel.DefaultValueAttribute("1")]
        public string horizspan {
            get {
                return this.horizspanField;
            }
            set {
                this.horizspanField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool autoTouchHeight {
            get {
                return this.autoTouchHeightField;
            }
            set {
                this.autoTouchHeightField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string labeltable {
            get {
                return this.labeltableField;
            }
            set {
                this.labeltableField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string labelselectrowfield {
            get {
                return this.labelselectrowfieldField;
            }
            set {
                this.labelselectrowfieldField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string labelparentvaluefield {
            get {
                return this.labelparentvaluefieldField;
            }
            set {
                this.labelparentvaluefieldField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapOption {
        
        private mapColorsCType colorsField;
        
        private mapTabs tabsField;
        
        private mapMenuItem[] contextmenusField;
        
        private mapMenuItem[] escapemenusField;
        
        private string nameField;
        
        private string idField;
        
        private string wngField;

        private bool resized;

        /// <remarks/>
        public mapOption() {
        }
               
          public void resize() {
          if ( this.tabsField == null ) return;
          if ( this.resized ) return;
          this.resized = true;
          double rh = MAPClient.FontUtilities.ResizeHeightFactor;
          double rw = MAPClient.FontUtilities.ResizeWidthFactor;
          // resize the form width's
          if (this.tabsField != null) {
          foreach (mapTab tab in this.tabsField.tab) {
          if ( tab.size != 0 ) {
          int newWidth = MAPClient.FontUtilities.resizeWidth_X(System.Convert.ToInt32(tab.size));
          tab.size = newWidth;
          }
          if ( tab.fields.Items !=  null) {
          foreach (System.Object o in tab.fields.Items ) {
          if (o != null && o is mapField) {
              mapField f = (mapField) o;
              f.resize(rw, rh);

          }
          }
          }
          }
          if (this.tabsField.header != null && this.tabsField.header.fields != null && this.tabsField.header.fields.Items != null) {
          foreach (System.Object o in this.tabsField.header.fields.Items) {
              if (o != null && o is mapField) {
                  mapField f = (mapField)o;
                  f.resize(rw, rh);

              }
          }
          }
          }
          }

        /// <remarks/>
        public mapColorsCType colors {
            get {
                return this.colorsField;
            }
            set {
                this.colorsField = value;
            }
        }
        
        /// <remarks/>
        public mapTabs tabs {
            get {
                return this.tabsField;
            }
            set {
                this.tabsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapMenuItem[] contextmenus {
            get {
                return this.contextmenusField;
            }
            set {
                this.contextmenusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapMenuItem[] escapemenus {
            get {
                return this.escapemenusField;
            }
            set {
                this.escapemenusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                this.wngField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapColumn {
        
        private mapCellsFont cellfontField;
        
        private mapColorsCType cellcolorField;
        
        private mapCellBorder cellborderField;
        
        private mapCellBorder cellborderfocusField;
        
        private mapMenuItem[] contextmenusField;
        
        private mapMenuItem[] menuitemsField;
        
        private string fieldField;
        
        private string widthField;

        private string heightField;
        
        private string labelField;
        
        private bool hideifemptyField;
        
        private string formatstringField;
        
        private string xposField;

        private string yposField;

        private string sortorderField;

        private string labeldisplayfieldField;

        private bool sortascField;
        
        private bool wordwrapField;
        
        private mapAlign textalignField;

        private string wngField;

        private char widthUnits;

        private char xPosUnits;

        private string m_modifedFormatString;

        private int m_xpos_int = -1;

        private int m_ypos_int = -1;

        private int m_width_int = -1;

        private int m_height_int = -1;
        
        /// <remarks/>
        public mapColumn() {
            this.hideifemptyField = false;
            this.xposField = "0";
            this.yposField = "0";
            this.sortorderField = "0";
            this.sortascField = true;
            this.wordwrapField = false;
            this.textalignField = mapAlign.left;
        }
        
        public char getWidthUnits( ){
        setupWidth( );
        return this.widthUnits;
        }
        
        public int sortorder_int { 
        
          get{
          if ( this.sortorder == null || this.sortorder == "" ) return 0;
          return int.Parse(this.sortorder);
          }
        
          }
        
          #region ModifedFormatString Property
          /// <summary>
          /// Modified version of the format string for C# compatibility (e.g. E to d, mm to m, hh to h and Java formats)
          /// </summary>
          public string ModifiedFormatString
          {
              get
              {
                  if ((m_modifedFormatString==null) && (this.formatstring!=null))
                      m_modifedFormatString = javaToCDateFormatConverter(this.formatstring); 
                  return m_modifedFormatString;
              }
          }
          #endregion //ModifiedFormatString Property

          #region javaToCDateFormatConverter
          private static string javaToCDateFormatConverter(string format)
          {
              System.Text.StringBuilder s = new System.Text.StringBuilder(format);

              // Convert Java dates to C# equivalents
              s.Replace("e", "ddd").Replace("ee", "ddd").Replace("eee", "ddd").Replace("eeee", "dddd");
              s.Replace("E", "ddd").Replace("EE", "ddd").Replace("EEE", "ddd").Replace("EEEE", "dddd");

              return s.ToString();

          }
      #endregion // javaToCDateFormatConverter
        
          public int xpos_int { 
        
          get{
          if ( this.m_xpos_int == -1 ){
          setupXpos();
          }

          return this.m_xpos_int;
          }

          set {
          this.m_xpos_int = value;
          if (this.m_xpos_int == -1 ) {
          setupXpos( );
          }
          }
        
          }
        
          public int ypos_int { 
        
          get{
          if ( this.m_ypos_int == -1 ){
          if (this.ypos == null || this.ypos == "") {
          this.m_ypos_int =  0;
          } else {
              this.m_ypos_int = int.Parse(this.ypos);
          }
          }
          return this.m_ypos_int;
          }
        
          }
        
          public int width_int { 
        
          get{
          setupWidth( );
          return this.m_width_int;
          }
        
          }
        
          public int height_int { 
        
          get{
          if ( this.m_height_int == -1 ){
          if (this.height != null && this.height.Length > 0) {
          m_height_int =  int.Parse(this.height);
          } else {
          this.m_height_int =  0;
          }
          }
          return this.m_height_int;
          }
        
          }
        
          private void setupXpos(){
          if ( m_xpos_int == -1 ){
          // Attempt to obtain the % value only, otherwise attempt standard value.
          try {
          if ( this.xpos.EndsWith( "%")) {
          m_xpos_int = int.Parse(this.xpos.Substring(0, this.xpos.Length-1).Trim());
          xPosUnits = '%';
          } else if (this.xpos.EndsWith("px")) {
          m_xpos_int = int.Parse(this.xpos.Substring(0, this.xpos.Length-2).Trim());
          xPosUnits = 'p';
          } else {
          m_xpos_int = int.Parse(this.xpos);
          xPosUnits = 'p';
          }
          } catch (System.Exception) {
          m_xpos_int = 50;
          }
          }

          }
        
          private void setupWidth( ){
          if ( m_width_int == -1 ){
          // Attempt to obtain the % value only, otherwise attempt standard value.
          try {
          if ( this.width.EndsWith( "%")) {
          m_width_int= int.Parse(this.width.Substring(0, this.width.Length-1).Trim());
          widthUnits = '%';
          } else if (this.width.EndsWith("px")) {
          m_width_int= int.Parse(this.width.Substring(0, this.width.Length-2).Trim());
          widthUnits = 'p';
          } else {
          m_width_int = int.Parse(this.width);
          widthUnits = 'p';
          }
          } catch (System.Exception) {
          m_width_int = 24;
          }
          }
          }
        
          public void resize(double resizeWidthFactor, double resizeHeightFactor){
          int xpos = this.xpos_int;
          if ( this.xPosUnits != '%' ) {
          this.m_xpos_int = (int) System.Math.Round(xpos * resizeWidthFactor);
          }
          this.m_ypos_int = (int) System.Math.Round(this.ypos_int * resizeHeightFactor);
          this.m_height_int = (int) System.Math.Round(this.height_int * resizeHeightFactor);
          // resize columns
          if ( getWidthUnits() != '%' ) {
          this.m_width_int = (int) System.Math.Round(this.width_int * resizeWidthFactor);
          }
          }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapCellsFont cellfont {
            get {
                return this.cellfontField;
            }
            set {
                this.cellfontField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapColorsCType cellcolor {
            get {
                return this.cellcolorField;
            }
            set {
                this.cellcolorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapCellBorder cellborder {
            get {
                return this.cellborderField;
            }
            set {
                this.cellborderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapCellBorder cellborderfocus {
            get {
                return this.cellborderfocusField;
            }
            set {
                this.cellborderfocusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapMenuItem[] contextmenus {
            get {
                return this.contextmenusField;
            }
            set {
                this.contextmenusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapMenuItem[] menuitems {
            get {
                return this.menuitemsField;
            }
            set {
                this.menuitemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string field {
            get {
                return this.fieldField;
            }
            set {
                this.fieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool hideifempty {
            get {
                return this.hideifemptyField;
            }
            set {
                this.hideifemptyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formatstring {
            get {
                return this.formatstringField;
            }
            set {
                this.formatstringField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string xpos {
            get {
                return this.xposField;
            }
            set {
                this.xposField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="nonNegativeInteger")]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string ypos {
            get {
                return this.yposField;
            }
            set {
                this.yposField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="nonNegativeInteger")]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string sortorder {
            get {
                return this.sortorderField;
            }
            set {
                this.sortorderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string labeldisplayfield {
            get {
                return this.labeldisplayfieldField;
            }
            set {
                this.labeldisplayfieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool sortasc {
            get {
                return this.sortascField;
            }
            set {
                this.sortascField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool wordwrap {
            get {
                return this.wordwrapField;
            }
            set {
                this.wordwrapField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapAlign.left)]
        public mapAlign textalign {
            get {
                return this.textalignField;
            }
            set {
                this.textalignField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                this.wngField = value;
            }
        }
    }
}
