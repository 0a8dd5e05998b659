namespace Bravinix.ProjectObjectModel {
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapMenuItem {
        
        private mapMenuRule[] menurulesField;
        
        private mapAction[] menuactionsField;
        
        private mapScript beforeshowmenuField;
        
        private mapMenuItemTypes menutypeField;
        
        private string labelField;
        
        private string beforeshowmenuscriptField;
        
        private mapMenuItemShowTypes showifField;
        
        private string confirmField;
        
        private string shortcutField;
        
        private bool isdefaultField;
        
        private string wngField;
        
        private string idField;
        
        private bool selectionrequiredField;
        
        private bool showifnewField;

        private bool showifnewFieldSpecified;

        private string dgvisiblefieldField;

        private string dglabelfieldField;

        public mapMenuItem() {
            this.menutypeField = mapMenuItemTypes.Action;
            this.showifField = mapMenuItemShowTypes.always;
            this.isdefaultField = false;
            this.selectionrequiredField = false;
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("menurule", IsNullable=false)]
        public mapMenuRule[] menurules {
            get {
                return this.menurulesField;
            }
            set {
                this.menurulesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("action", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapAction[] menuactions {
            get {
                return this.menuactionsField;
            }
            set {
                this.menuactionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapScript beforeshowmenu {
            get {
                return this.beforeshowmenuField;
            }
            set {
                this.beforeshowmenuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValueAttribute(mapMenuItemTypes.Action)]
        public mapMenuItemTypes menutype {
            get {
                return this.menutypeField;
            }
            set {
                this.menutypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string beforeshowmenuscript {
            get {
                return this.beforeshowmenuscriptField;
            }
            set {
                this.beforeshowmenuscriptField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValueAttribute(mapMenuItemShowTypes.always)]
        public mapMenuItemShowTypes showif {
            get {
                return this.showifField;
            }
            set {
                this.showifField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string confirm {
            get {
                return this.confirmField;
            }
            set {
                this.confirmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string shortcut {
            get {
                return this.shortcutField;
            }
            set {
                this.shortcutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValueAttribute(false)]
        public bool isdefault {
            get {
                return this.isdefaultField;
            }
            set {
                this.isdefaultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                this.wngField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValueAttribute(false)]
        public bool selectionrequired {
            get {
                return this.selectionrequiredField;
            }
            set {
                this.selectionrequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showifnew {
            get {
                return this.showifnewField;
            }
            set {
                this.showifnewField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showifnewSpecified {
            get {
                return this.showifnewFieldSpecified;
            }
            set {
                this.showifnewFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dgvisiblefield {
            get {
                return this.dgvisiblefieldField;
            }
            set {
                this.dgvisiblefieldField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dglabelfield {
            get {
                return this.dglabelfieldField;
            }
            set {
                this.dglabelfieldField = value;
            }
        }
    }
}
