namespace Bravinix.ProjectObjectModel {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapWhereclause
    {
        
        private string sendrecordsField;
        
        private string updaterecordsField;
        
        private string insertrecordsField;
        
        private string recordsreceivedField;
        
        private string removerecordsField;
        
        private string recordsremovedField;
        
        private string deleterecordField;
        
        private string devicesnewrecordsField;
        
        private string wngField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sendrecords
        {
            get
            {
                return this.sendrecordsField;
            }
            set
            {
                this.sendrecordsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string updaterecords
        {
            get
            {
                return this.updaterecordsField;
            }
            set
            {
                this.updaterecordsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string insertrecords
        {
            get
            {
                return this.insertrecordsField;
            }
            set
            {
                this.insertrecordsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string recordsreceived
        {
            get
            {
                return this.recordsreceivedField;
            }
            set
            {
                this.recordsreceivedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string removerecords
        {
            get
            {
                return this.removerecordsField;
            }
            set
            {
                this.removerecordsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string recordsremoved
        {
            get
            {
                return this.recordsremovedField;
            }
            set
            {
                this.recordsremovedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string deleterecord
        {
            get
            {
                return this.deleterecordField;
            }
            set
            {
                this.deleterecordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string devicesnewrecords
        {
            get
            {
                return this.devicesnewrecordsField;
            }
            set
            {
                this.devicesnewrecordsField = value;
            }
        }
        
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
