/*
 * Wraps a mapMenuCondition so the property grid can show it through the map property interface
 * members. The wrapped object comes from the one-argument constructor or later from setProperty,
 * and the other members only read it. GetMapParentObject and GetMapObjectDescription dereference
 * it, so they need one to be set.
 */
using System;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;
using System.Windows.Forms;

using Bravinix.ProjectObjectModel;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Map Menu Condition Property
    /// </summary>
    [TypeConverter(typeof(MapExpandableObjectConverter<MapMenuConditionProperty>))]
    [DefaultProperty("Option Condition")]
    public class MapMenuConditionProperty : IMapCollectionContainerPropertyInterface
    {
        #region MapMenu Condition Properties


        private mapMenuCondition _mapMenuCondition = null;
 
        public MapMenuConditionProperty()
        {
        }

        public MapMenuConditionProperty(mapMenuCondition mapCondition)
        {
            if (mapCondition != null)
                _mapMenuCondition = mapCondition;
        }

        #region IMapPropertyInterface Members

        public void setProperty(mapObject obj)
        {
            // The cast throws InvalidCastException if obj is another mapObject type, and null is
            // accepted.
            _mapMenuCondition = (mapMenuCondition)obj;
        }

        #endregion

 
        #endregion

  
        #region IMapPropertyInterface Members

        public bool isPropertyHidden(PropertyInfo Field)
        {
            // No property of the condition is ever hidden.
            return false;
        }

        public mapObject GetMapParentObject(Type type)
        {
            // The type argument is ignored, and the parent is always the condition's own mParent.
            return GetMapObject().mParent;
        }

        public mapObject GetMapObject()
        {
            return _mapMenuCondition;
        }

        public IMapPropertyInterface GetMapProperty()
        {
            return this;
        }

        #endregion

        public string GetMapObjectDescription()
        {
            return _mapMenuCondition.ToString(); 
        }

     }
}
