namespace Bravinix.ProjectObjectModel
{
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using Bravinix.Utils;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapTableArray : mapObject
    {
        public mapTable[] tables;
        public string tablename;
        public string name;
        public tableTypes tabletype;
        public mapMetaData metadataParent;

        public mapTableArray(mapTable parentTable, mapTable[] tables, string name, tableTypes type, mapMetaData mParent)
        {
            this.tabletype = type;
            this.tables = tables;
            metadataParent = mParent;
            if (tabletype == tableTypes.Detail)
                this.name = "Detail Tables";
            else if (tabletype == tableTypes.Lookup)
                this.name = "Lookup Tables";
            else if (tabletype == tableTypes.Join)
                this.name = "Join Tables";
            else if (tabletype == tableTypes.Secondary)
                this.name = "Tables";
            else if (tabletype == tableTypes.RowObject)
                this.name = "Data Objects";

            else
                this.name = "";
            if (parentTable != null)
                this.tablename = parentTable.name;

            if (parentTable == null)
                _parent = metadataParent;
            else
                _parent = parentTable;

        }
        public override void DeleteMe()
        {
            throw new Exception();
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            return false;
        }
        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            this.project = project;
        }

    }
}
