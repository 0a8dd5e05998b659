/*
 * Wraps either a mapColorsCType or a mapChartColor so the property grid can show background,
 * border, focus and font colors. setProperty sets a mode flag that picks which wrapped object
 * BackColor and GetMapObject use, and in chart mode isPropertyHidden leaves only BackColor
 * visible. On the colors-type path, a setter given the parent's own color clears the matching
 * "specified" flag so the parent value is inherited. When isDefault then reports true, the setter
 * writes null into the parent through the reflected parentProperty, detaching the colors object.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using System.Drawing.Design;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// A wrapper class for the mapColorsCType and mapChartColor objects, the wrapper is used to totally implement
    /// the property grid  control "known" interfaces, and allow for changes to the base classes that won't impact property
    /// displays
    /// </summary>
    [TypeDescriptionProvider(typeof(MapPropertyTypeDescriptionProvider<MapActionProperty>))]
    [DefaultProperty("BackColor")]
    public class MapColorsProperty : IMapPropertyInterface
    {
        /// <summary>
        /// Object behind every color property outside chart mode, and the object BorderColor,
        /// FocusColor and ForeColor always read from.
        /// </summary>
        private mapColorsCType _mapColorsCType;
        /// <summary>
        /// Reflected property on the wrapped object's parent that holds it; setters write back
        /// through it. Only the two-argument constructor sets it, so after the default constructor
        /// it is null.
        /// </summary>
        private PropertyInfo parentProperty;
        /// <summary>
        /// Used only in chart mode, for BackColor and GetMapObject.
        /// </summary>
        private mapChartColor _mapChartColor;
        /// <summary>
        /// False until setProperty receives a mapChartColor; the constructors leave it false.
        /// </summary>
        private bool isChartColor;

        /// <summary>
        /// Creates empty objects for both modes, so either is usable before setProperty is called.
        /// </summary>
        public MapColorsProperty()
        {
            _mapColorsCType = new mapColorsCType();
            _mapChartColor = new mapChartColor();
        }

        public MapColorsProperty(mapColorsCType mapColorsCType, PropertyInfo parentProperty)
        {
            _mapColorsCType = mapColorsCType;
            this.parentProperty = parentProperty;
        }

        /// <summary>
        /// Any other object type leaves both the wrapped objects and the mode unchanged. Switching
        /// mode does not clear the object used by the other mode.
        /// </summary>
        public void setProperty(mapObject obj)
        {
            if (obj is mapColorsCType)
            {
                _mapColorsCType = (mapColorsCType)obj;
                isChartColor = false;
            }
            else if (obj is mapChartColor)
            {
                _mapChartColor = (mapChartColor)obj;
                isChartColor = true;
            }
        }

        [Category("Appearance")]
        [ReadOnly(false), DisplayName("BackColor"), Editor(typeof(MapColorEditorNoTransparency), typeof(UITypeEditor))]
        [Description("Set Background Color for Field.")]
        public mapColors BackColor
        {
            get
            {
                if (isChartColor)
                {
                    return _mapChartColor.BackColor;
                }
                else
                    return _mapColorsCType.BackColor;
            }
            set
            {
                // Chart colors always mark the value as specified, with no comparison against a
                // parent color.
                if (isChartColor)
                {
                       _mapChartColor.backcolor = value;
                       _mapChartColor.backcolorSpecified = true;

                    // Written back to the chart color's parent only when the reflected parent
                    // property is known.
                    if (parentProperty != null)
                        parentProperty.SetValue(_mapChartColor.mParent, _mapChartColor, null);
                }
                else
                {
                    // Example: if the parent's BackColor is already red and red is chosen,
                    // backcolorSpecified becomes false and the parent's red applies; the stored
                    // backcolor is left as it was.
                    if (_mapColorsCType.mParent != null && value == ((mapGuiObject)_mapColorsCType.mParent).BackColor)
                        _mapColorsCType.backcolorSpecified = false;
                    else
                    {
                        _mapColorsCType.backcolor = value;
                        _mapColorsCType.backcolorSpecified = true;
                    }

                    // Once nothing marks the colors object as non-default, the parent's property
                    // is set to null rather than keeping an empty colors object.
                    if(_mapColorsCType.isDefault())
                        parentProperty.SetValue(_mapColorsCType.mParent, null,null);
                }
            }
        }


        [Category("Appearance"), DisplayName("BorderColor"), Editor(typeof(MapColorEditor), typeof(UITypeEditor))]
        [Description("Set Border Color for Field.")]
        [ReadOnly(false)]
        public mapColors BorderColor
        {
            get {
                // Reads from the colors-type object in either mode; in chart mode this property is
                // hidden by isPropertyHidden.
                return ((mapGuiObject)_mapColorsCType).BorderColor; 
            }
            set
            {
                // Same inherit-or-specify rule as BackColor: equal to the parent's border color
                // means unspecified.
                if (_mapColorsCType.mParent != null && value == ((mapGuiObject)_mapColorsCType.mParent).BorderColor)
                    _mapColorsCType.bordercolorSpecified = false;
                else
                {
                    _mapColorsCType.bordercolor = value;
                    _mapColorsCType.bordercolorSpecified = true;
                }

                if(_mapColorsCType.isDefault())
                        parentProperty.SetValue(_mapColorsCType.mParent, null,null);
            }
        }

        [Category("Appearance")]
        [ReadOnly(false), DisplayName("FocusColor"), Editor(typeof(MapColorEditor), typeof(UITypeEditor))]
        [Description("Set Focus Color for Field.")]
        public mapColors FocusColor
        {
            get {
                return ((mapGuiObject)_mapColorsCType).FocusColor; 
            }
            set
            {
                // A focus color equal to the parent's is stored as unspecified so the parent value
                // shows through.
                if (_mapColorsCType.mParent != null && value == ((mapGuiObject)_mapColorsCType.mParent).FocusColor)
                    _mapColorsCType.focuscolorSpecified = false;
                else
                {
                    _mapColorsCType.focuscolor = value;
                    _mapColorsCType.focuscolorSpecified = true;
                }

                if(_mapColorsCType.isDefault())
                        parentProperty.SetValue(_mapColorsCType.mParent, null,null);
            }
        }

        [Description("Set Font Color for Field.")]
        [Category("Appearance")]
        [DisplayName("ForeColor")]
        [Editor(typeof(MapColorEditor), typeof(UITypeEditor))]
        [ReadOnly(false)]
        public mapColors ForeColor
        {
            get
            {
                return ((mapGuiObject)_mapColorsCType).ForeColor; 
            }
            set
            {
                // A font color equal to the parent's is stored as unspecified so the parent value
                // shows through.
                if (_mapColorsCType.mParent != null && value == ((mapGuiObject)_mapColorsCType.mParent).ForeColor)
                    _mapColorsCType.forecolorSpecified = false;
                else
                {
                    _mapColorsCType.forecolor = value;
                    _mapColorsCType.forecolorSpecified = true;
                }

                if(_mapColorsCType.isDefault())
                        parentProperty.SetValue(_mapColorsCType.mParent, null,null);
            }
        }
        /// <summary>
        /// In chart mode every property except BackColor is hidden; in colors-type mode nothing is
        /// hidden.
        /// </summary>
        public bool isPropertyHidden(PropertyInfo Field)
        {
            if (Field.Name != "BackColor" && isChartColor == true)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// The type argument is ignored; the parent comes from whichever object the current mode
        /// selects.
        /// </summary>
        public mapObject GetMapParentObject(Type type)
        {
            return GetMapObject().mParent;
        }

        public mapObject GetMapObject()
        {
            if (isChartColor)
                return _mapChartColor;
            else
                return _mapColorsCType;
        }


        public IMapPropertyInterface GetMapProperty()
        {
            return this;
        }

        /// <summary>
        /// Always describes the colors-type object, even in chart mode.
        /// </summary>
        public string GetMapObjectDescription()
        {
            return _mapColorsCType.ToString();
        }

    }
}
