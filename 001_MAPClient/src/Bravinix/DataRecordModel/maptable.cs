namespace Bravinix.DataRecordModel {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("table", Namespace="", IsNullable=false)]
    public class maptable {

        private maprecord[] recordsField;

        private mappk[] deletedField;

        private string nameField;

        private string timestampField;

        private bool chunkedField;

        private bool chunkedFieldSpecified;

        private string chunkField;

        public bool containsPK(string pk, string pkvalue)
        {
            if (records == null)
            {
                return false;
            }
            foreach (maprecord rec in records)
            {
                if (rec.getFieldValue(pk) == pkvalue)
                {
                    return true;
                }
            }
            return false;
        }

        public maptable(string name)
        {
            this.name = name;
            this.timestamp = MAPClient.Utils.javaTimeNow().ToString();
        }

        public maptable()
        {
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("record", IsNullable=false)]
        public maprecord[] records {
            get {
                return this.recordsField;
            }
            set {
                this.recordsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("pk", IsNullable=false)]
        public mappk[] deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="nonNegativeInteger")]
        public string timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool chunked {
            get {
                return this.chunkedField;
            }
            set {
                this.chunkedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool chunkedSpecified {
            get {
                return this.chunkedFieldSpecified;
            }
            set {
                this.chunkedFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="nonNegativeInteger")]
        public string chunk {
            get {
                return this.chunkField;
            }
            set {
                this.chunkField = value;
            }
        }
    }
}
