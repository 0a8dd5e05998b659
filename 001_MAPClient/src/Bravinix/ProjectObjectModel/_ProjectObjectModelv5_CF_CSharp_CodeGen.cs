using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using Bravinix.PkListModel;
namespace Bravinix.ProjectObjectModel
{
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class mapColorsCType
    {
        bool m_isFocused;

        private mapColors forecolorField;

        private bool forecolorFieldSpecified;

        private mapColors backcolorField;

        private bool backcolorFieldSpecified;

        private mapColors bordercolorField;

        private bool bordercolorFieldSpecified;

        private mapColors focuscolorField;

        private bool focuscolorFieldSpecified;

        public mapColorsCType()
        {
            ForeColor = mapColors.Black;
            BackColor = mapColors.White;
            BorderColor = mapColors.DarkGray;
            FocusColor = mapColors.LightGreen;
        }
        public mapColorsCType clone()
        {
            return new mapColorsCType(this.forecolor, this.backcolor, this.bordercolor, this.focuscolor);
        }
        public mapColorsCType(mapColors forecolor, mapColors backcolor, mapColors bordercolor, mapColors focuscolor)
        {
            ForeColor = forecolor;
            BorderColor = bordercolor;
            FocusColor = focuscolor;
            BackColor = backcolor;
        }
        public mapColorsCType(mapColorsCType copyfrom, mapColorsCType defaultColors)
        {
            if (defaultColors == null)
            {
                ForeColor = copyfrom.ForeColor;
                BackColor = copyfrom.BackColor;
                BorderColor = copyfrom.BorderColor;
                FocusColor = copyfrom.FocusColor;
            }
            else
            {
                if (copyfrom.ForeColor == mapColors.Black)
                    ForeColor = defaultColors.ForeColor;
                else
                    ForeColor = copyfrom.ForeColor;
                if (copyfrom.backcolor == mapColors.White)
                    BackColor = defaultColors.BackColor;
                else
                    BackColor = copyfrom.BackColor;
                if (copyfrom.BorderColor == mapColors.DarkGray)
                    BorderColor = defaultColors.BorderColor;
                else
                    BorderColor = copyfrom.BorderColor;
                if (copyfrom.FocusColor == mapColors.LightGreen)
                    FocusColor = defaultColors.FocusColor;
                else
                    FocusColor = copyfrom.FocusColor;
            }
        }


        public bool isFocused
        {
            get { return m_isFocused; }
            set { m_isFocused = value; }
        }

        public System.Drawing.Color getPaintBackColor()
        {
            return mapColorConvert.mapColorToColor(isFocused ? this.FocusColor : this.BackColor);
        }

        public static mapColorsCType createDefault()
        {
            return new mapColorsCType { forecolorFieldSpecified = true, forecolor = mapColors.Black, backcolorFieldSpecified = true, backcolor = mapColors.White, bordercolorFieldSpecified = true, bordercolor = mapColors.DarkGray, focuscolorFieldSpecified = true, focuscolor = mapColors.LightGreen };
        }

        [XmlIgnore]
        public mapColors ForeColor
        {
            get
            {
                if (this.forecolorFieldSpecified)
                    return this.forecolor;
                else
                    return MapGlobal.forecolor;
            }
            set
            {
                this.forecolor = value;
                this.forecolorSpecified = true;
            }
        }

        [XmlIgnore]
        public mapColors BackColor
        {
            get
            {
                if (this.backcolorFieldSpecified)
                    return this.backcolor;
                else
                    return MapGlobal.backcolor;
            }
            set
            {
                this.backcolor = value;
                this.backcolorSpecified = true;
            }
        }

        [XmlIgnore]
        public mapColors BorderColor
        {
            get
            {
                if (this.bordercolorFieldSpecified)
                    return this.bordercolor;
                else
                    return MapGlobal.bordercolor;
            }
            set
            {
                this.bordercolor = value;
                this.bordercolorFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public mapColors FocusColor
        {
            get
            {
                if (this.focuscolorFieldSpecified)
                    return this.focuscolor;
                else
                    return MapGlobal.focuscolor;
            }
            set
            {
                this.focuscolor = value;
                this.focuscolorFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors forecolor
        {
            get
            {
                return this.forecolorField;
            }
            set
            {
                this.forecolorField = value;
            }
        }

        [XmlIgnore]
        public bool forecolorSpecified
        {
            get
            {
                return this.forecolorFieldSpecified;
            }
            set
            {
                this.forecolorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors backcolor
        {
            get
            {
                return this.backcolorField;
            }
            set
            {
                this.backcolorField = value;
            }
        }

        [XmlIgnore]
        public bool backcolorSpecified
        {
            get
            {
                return this.backcolorFieldSpecified;
            }
            set
            {
                this.backcolorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors bordercolor
        {
            get
            {
                return this.bordercolorField;
            }
            set
            {
                this.bordercolorField = value;
            }
        }

        [XmlIgnore]
        public bool bordercolorSpecified
        {
            get
            {
                return this.bordercolorFieldSpecified;
            }
            set
            {
                this.bordercolorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors focuscolor
        {
            get
            {
                return this.focuscolorField;
            }
            set
            {
                this.focuscolorField = value;
            }
        }

        [XmlIgnore]
        public bool focuscolorSpecified
        {
            get
            {
                return this.focuscolorFieldSpecified;
            }
            set
            {
                this.focuscolorFieldSpecified = value;
            }
        }
    }
}
namespace Bravinix.ProjectObjectModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapConstraint
    {

        public object constraintScreenField;

        public string constraintFieldValue;

        public string startsWithField;

        public string startsWithValue;

        public string _operator;

        private string constraintfieldField;

        private string lookupfieldField;

        private string wngField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string constraintfield
        {
            get
            {
                return this.constraintfieldField;
            }
            set
            {
                this.constraintfieldField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lookupfield
        {
            get
            {
                return this.lookupfieldField;
            }
            set
            {
                this.lookupfieldField = value;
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
namespace Bravinix.ProjectObjectModel
{
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class mapCellsFont
    {
        private bool boldField;
        private string heightField;
        private bool italicField;

        public System.Drawing.Font getFont()
        {
            int fnheight = (int)Math.Round(this.heightFloat);
            System.Drawing.FontStyle fnbold = new System.Drawing.FontStyle();
            if (this.bold)
                fnbold = System.Drawing.FontStyle.Bold;
            if (this.italic)
                fnbold |= System.Drawing.FontStyle.Italic;
            System.Drawing.Font fnfont = new System.Drawing.Font("Arial", fnheight, fnbold);
            return fnfont;
        }

        public float heightFloat
        {
            get
            {
                if (height == null || height == "")
                    return 10 * MapGlobal.BB_WM_fontscaling;
                else
                    return Convert.ToSingle(height) * MapGlobal.BB_WM_fontscaling;
            }
        }

        public mapCellsFont()
        {
            this.boldField = false;
            this.italicField = false;
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool bold
        {
            get
            {
                return this.boldField;
            }
            set
            {
                this.boldField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "nonNegativeInteger")]
        public string height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool italic
        {
            get
            {
                return this.italicField;
            }
            set
            {
                this.italicField = value;
            }
        }
    }
}

namespace Bravinix.ProjectObjectModel
{
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class mapScript
    {

        private string scriptField;

        private string compiledField;

        private mapScriptType typeField;

        private mapScriptThreading bgField;

        private string titleField;

        private bool debugField;

        public bool isEmpty()
        {
            return mapObject.IsEmpty(this.script);
        }

        public mapScript()
        {
            this.typeField = mapScriptType.lua;
            this.bgField = mapScriptThreading.fore;
            this.debugField = false;
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string script
        {
            get
            {
                return this.scriptField;
            }
            set
            {
                this.scriptField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string compiled
        {
            get
            {
                return this.compiledField;
            }
            set
            {
                this.compiledField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapScriptType.lua)]
        public mapScriptType type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapScriptThreading.fore)]
        public mapScriptThreading bg
        {
            get
            {
                return this.bgField;
            }
            set
            {
                this.bgField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool debug
        {
            get
            {
                return this.debugField;
            }
            set
            {
                this.debugField = value;
            }
        }
    }
}

namespace Bravinix.ProjectObjectModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class mapTableField
    {
        public static mapFieldDefType DETAILTYPE = ((mapFieldDefType)(99));

        private string nameField;

        private mapFieldDefType typeField;

        private bool pkField;

        private string pkprefixField;

        private bool synchField;

        private string querysqlField;

        private string updatesqlField;

        private string insertsqlField;

        private bool errorField;

        private string wngField;

        public mapTableField()
        {
            this.pkField = false;
            this.pkprefixField = "New";
            this.synchField = false;
            this.errorField = false;
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapFieldDefType type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool pk
        {
            get
            {
                return this.pkField;
            }
            set
            {
                this.pkField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("New")]
        public string pkprefix
        {
            get
            {
                return this.pkprefixField;
            }
            set
            {
                this.pkprefixField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool synch
        {
            get
            {
                return this.synchField;
            }
            set
            {
                this.synchField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string querysql
        {
            get
            {
                return this.querysqlField;
            }
            set
            {
                this.querysqlField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string updatesql
        {
            get
            {
                return this.updatesqlField;
            }
            set
            {
                this.updatesqlField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string insertsql
        {
            get
            {
                return this.insertsqlField;
            }
            set
            {
                this.insertsqlField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool error
        {
            get
            {
                return this.errorField;
            }
            set
            {
                this.errorField = value;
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
