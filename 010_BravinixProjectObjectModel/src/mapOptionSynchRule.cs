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
    public class mapOptionSynchRule : mapObject
    {
        public string rulename;

        public override void DeleteMe()
        {
        }

        public mapOptionSynchRule()
        {
        }

        public mapOptionSynchRule(string name)
        {
            this.rulename = name;
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            return false;
        }

        public override string ToString()
        {
            return "Rule: " + rulename;
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            this.project = project;
        }
    }
}
