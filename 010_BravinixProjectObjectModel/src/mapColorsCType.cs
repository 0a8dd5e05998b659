namespace Bravinix.ProjectObjectModel
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System;
    using System.Collections.Generic;
    using Bravinix.Utils;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable()]
    [DesignerCategory("code")]
    public class mapColorsCType : mapGuiObject
    {
        private mapColors forecolorField;

        private bool forecolorFieldSpecified;

        private mapColors backcolorField;

        private bool backcolorFieldSpecified;

        private mapColors bordercolorField;

        private bool bordercolorFieldSpecified;

        private mapColors focuscolorField;

        private bool focuscolorFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors forecolor
        {
            get
            {
                return this.forecolorField;
            }
            set
            {
                if ((project != null)
                            && (this.forecolorField != value))
                {
                    project.dirty = true;
                }
                this.forecolorField = value;
                this.notifyChange("forecolorField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool forecolorSpecified
        {
            get
            {
                return this.forecolorFieldSpecified;
            }
            set
            {
                if ((project != null)
                            && (this.forecolorFieldSpecified != value))
                {
                    project.dirty = true;
                }
                this.forecolorFieldSpecified = value;
                this.notifyChange("forecolorFieldSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors backcolor
        {
            get
            {
                return this.backcolorField;
            }
            set
            {
                if ((project != null)
                            && (this.backcolorField != value))
                {
                    project.dirty = true;
                }
                this.backcolorField = value;
                this.notifyChange("backcolorField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool backcolorSpecified
        {
            get
            {
                return this.backcolorFieldSpecified;
            }
            set
            {
                if ((project != null)
                            && (this.backcolorFieldSpecified != value))
                {
                    project.dirty = true;
                }
                this.backcolorFieldSpecified = value;
                this.notifyChange("backcolorFieldSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors bordercolor
        {
            get
            {
                return this.bordercolorField;
            }
            set
            {
                if ((project != null)
                            && (this.bordercolorField != value))
                {
                    project.dirty = true;
                }
                this.bordercolorField = value;
                this.notifyChange("bordercolorField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bordercolorSpecified
        {
            get
            {
                return this.bordercolorFieldSpecified;
            }
            set
            {
                if ((project != null)
                            && (this.bordercolorFieldSpecified != value))
                {
                    project.dirty = true;
                }
                this.bordercolorFieldSpecified = value;
                this.notifyChange("bordercolorFieldSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors focuscolor
        {
            get
            {
                return this.focuscolorField;
            }
            set
            {
                if ((project != null)
                            && (this.focuscolorField != value))
                {
                    project.dirty = true;
                }
                this.focuscolorField = value;
                this.notifyChange("focuscolorField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool focuscolorSpecified
        {
            get
            {
                return this.focuscolorFieldSpecified;
            }
            set
            {
                if ((project != null)
                            && (this.focuscolorFieldSpecified != value))
                {
                    project.dirty = true;
                }
                this.focuscolorFieldSpecified = value;
                this.notifyChange("focuscolorFieldSpecified");
            }
        }


        bool m_isFocused;

        public mapColorsCType()
        {
        }
        public mapColorsCType(mapColors forecolor, mapColors backcolor, mapColors bordercolor, mapColors focuscolor)
        {
            this.forecolor = forecolor;
            this.forecolorSpecified = true;
            this.backcolor = backcolor;
            this.backcolorSpecified = true;
            this.bordercolor = bordercolor;
            this.bordercolorSpecified = true;
            this.focuscolor = focuscolor;
            this.focuscolorSpecified = true;
        }
        /// <summary>
        /// The colours of copyfrom, where a colour is the global default the one of defaultColors
        /// is taken instead.
        /// </summary>
        public mapColorsCType(mapColorsCType copyfrom, mapColorsCType defaultColors)
            : this(copyfrom.ForeColor, copyfrom.BackColor, copyfrom.BorderColor, copyfrom.FocusColor)
        {
            if (defaultColors != null)
            {
                if (copyfrom.ForeColor == mapColors.Black)
                    this.forecolor = defaultColors.ForeColor;
                if (copyfrom.BackColor == mapColors.White)
                    this.backcolor = defaultColors.BackColor;
                if (copyfrom.BorderColor == mapColors.DarkGray)
                    this.bordercolor = defaultColors.BorderColor;
                if (copyfrom.FocusColor == mapColors.LightGreen)
                    this.focuscolor = defaultColors.FocusColor;
            }
        }
        public mapColorsCType clone()
        {
            return new mapColorsCType(this.ForeColor, this.BackColor, this.BorderColor, this.FocusColor);
        }

        [XmlIgnore]
        public bool isFocused
        {
            get { return m_isFocused; }
            set { m_isFocused = value; }
        }

        public mapColorsCType deepcopy()
        {
            mapColorsCType cp = new mapColorsCType();
            cp.backcolor = this.backcolor;
            cp.forecolor = this.forecolor;
            cp.focuscolor = this.focuscolor;
            cp.bordercolor = this.bordercolor;
            cp.backcolorSpecified = this.backcolorSpecified;
            cp.forecolorSpecified = this.forecolorSpecified;
            cp.focuscolorSpecified = this.focuscolorSpecified;
            cp.bordercolorSpecified = this.bordercolorSpecified;
            
            return cp;
        }
        public override void DeleteMe()
        {
            throw new System.Exception();
        }

        /// <summary>
        /// see if the color is the default
        /// </summary>
        /// <returns></returns>
        public bool isDefault()
        {
            if (forecolorSpecified == false || this.forecolor == MapGlobal.forecolor)
            {
                if (backcolorSpecified == false || this.backcolor == MapGlobal.backcolor)
                {
                    if (bordercolorSpecified == false || this.bordercolor == MapGlobal.bordercolor)
                    {
                        if (focuscolorSpecified == false || this.focuscolor == MapGlobal.focuscolor)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            return false;
        }

        /// <summary>
        /// create a set of colors
        /// </summary>
        /// <param name="f"></param>
        /// <param name="b"></param>
        /// <param name="fc"></param>
        /// <param name="bc"></param>
        /// <returns></returns>
        public static mapColorsCType Create(mapObject parent, mapColors f, mapColors b, mapColors fc, mapColors bc)
        {
            mapColorsCType cc = new mapColorsCType();
            cc.forecolor = f;
            cc.backcolor = b;
            cc.focuscolor = fc;
            cc.bordercolor = bc;
            cc.forecolorSpecified = true;
            cc.backcolorSpecified = true;
            cc.focuscolorSpecified = true;
            cc.bordercolorSpecified = true;
            cc.setParentReferences(parent, parent.project);
            return cc;
        }

        /// <summary>
        /// create default colors
        /// </summary>
        /// <returns></returns>
        public static mapColorsCType createDefault()
        {
            mapColorsCType cc = new mapColorsCType();
            cc.forecolorFieldSpecified = true;
            cc.forecolor = mapColors.Black;
            cc.backcolorFieldSpecified = true;
            cc.backcolor = mapColors.White;
            cc.bordercolorFieldSpecified = true;
            cc.bordercolor = mapColors.DarkGray;
            cc.focuscolorFieldSpecified = true;
            cc.focuscolor = mapColors.LightGreen;
            return cc;
        }

        public override string ToString()
        {
            return "Colors";
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            this.project = project;
        }
        /// <summary>
        /// set the color from a property setting
        /// </summary>
        /// <param name="newColor"></param>
        public void setBackColorFromProperty(System.Drawing.Color newColor)
        {
            this.backcolor = mapColorConvert.colorToMapColor(newColor);
            this.backcolorFieldSpecified = true;
        }

        /// <summary>
        /// set the color from a property setting
        /// </summary>
        /// <param name="newColor"></param>
        public void setBackColorFromProperty(mapColors newColor, mapColors defColor)
        {
            this.backcolor = newColor;
            this.backcolorFieldSpecified = true;
        }

        /// <summary>
        /// set the color from a property setting
        /// </summary>
        /// <param name="newColor"></param>
        public void setForeColorFromProperty(System.Drawing.Color newColor)
        {
            this.forecolor = mapColorConvert.colorToMapColor(newColor);
            this.forecolorFieldSpecified = true;
        }
        /// <summary>
        /// set the color from a property setting
        /// </summary>
        /// <param name="newColor"></param>
        public void setForeColorFromProperty(mapColors newColor, mapColors defColor)
        {
            this.forecolor = newColor;
            this.forecolorFieldSpecified = true;
        }
        /// <summary>
        /// set the color from a property setting
        /// </summary>
        /// <param name="newColor"></param>
        public void setBorderColorFromProperty(System.Drawing.Color newColor, mapColors defColor)
        {
            this.bordercolor = mapColorConvert.colorToMapColor(newColor);
            this.bordercolorSpecified = true;
        }
        /// <summary>
        /// set the color from a property setting
        /// </summary>
        /// <param name="newColor"></param>
        public void setBorderColorFromProperty(mapColors newColor)
        {
            this.bordercolor = newColor;
            this.bordercolorSpecified = true;
        }
        /// <summary>
        /// set the color from a property setting
        /// </summary>
        /// <param name="newColor"></param>
        public void setFocusColorFromProperty(System.Drawing.Color newColor, mapColors defColor)
        {
            this.focuscolor = mapColorConvert.colorToMapColor(newColor);
            this.focuscolorFieldSpecified = true;
        }
        /// <summary>
        /// set the color from a property setting
        /// </summary>
        /// <param name="newColor"></param>
        public void setFocusColorFromProperty(mapColors newColor)
        {
            this.focuscolor = newColor;
            this.focuscolorFieldSpecified = true;
        }
        /// <summary>
        /// set all colors to the global defaults
        /// </summary>
        public void setDefaultColor()
        {

            this.focuscolor = MapGlobal.focuscolor ;
            this.focuscolorFieldSpecified = true ;
            this.bordercolor = MapGlobal.bordercolor ;
            this.bordercolorSpecified = true ;
            this.forecolor = MapGlobal.forecolor ;
            this.forecolorFieldSpecified = true ;
            this.backcolor = MapGlobal.backcolor ;
            this.backcolorFieldSpecified = true ;
        }

        /// <summary>
        /// get the foreground color
        /// </summary>
        [XmlIgnore]
        public override mapColors  ForeColor
        {
            get
            {
                if (forecolorFieldSpecified)
                {
                    return forecolor;
                }
                else return MapGlobal.forecolor;
            }
            set
            {
                this.forecolor = value;
                forecolorSpecified = true;
            }
        }

        [XmlIgnore]
        public override mapColors  BackColor
        {
            get
            {
                if (backcolorFieldSpecified)
                {
                    return backcolor;
                }
                else return MapGlobal.backcolor;
            }
            set
            {
                // do nothing
            }
        }

        [XmlIgnore]
        public override mapColors  BorderColor
        {
            get
            {
                if (bordercolorFieldSpecified)
                {
                    return bordercolor;
                }
                else return MapGlobal.bordercolor;
            }
            set
            {
                //do nothing
            }
        }

        [XmlIgnore]
        public override mapColors  FocusColor
        {
            get
            {
                if (focuscolorFieldSpecified)
                {
                    return focuscolor;
                }
                else return MapGlobal.focuscolor;
            }
            set
            {
                // do nothing
            }
        }
    }
}
