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


    public class mapSqlFieldDef : mapObject
    {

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
        }

    }
}
