namespace Bravinix.ProjectObjectModel
{
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using Bravinix.Utils;
    using System.ComponentModel; // for DefaultValueAttribute

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapCellsBorder : mapObject
    {
        public override void DeleteMe()
        {
            throw new Exception();
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            return true;
        }


        public override string ToString()
        {
            return "Cells Border";
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            this.project = project;
        }
    }
}
