/*
 * Wraps a mapMenuRule so a property grid can edit its visibility and its conditions. Both
 * properties read and write the wrapped rule directly. With the parameterless constructor the rule
 * stays null until setProperty assigns one, and the properties dereference it, so that must happen
 * before they are read. The container interface methods return the wrapped rule, its parent or its
 * text.
 */
using System;
using System.ComponentModel;
using Bravinix.ProjectObjectModel;
using System.Reflection;
using System.Drawing.Design;
using Infragistics.Win.UltraWinTree;

namespace Bravinix.AppBuilder.Library
{
    [DefaultProperty("Option Rule")]
    [TypeConverter(typeof(MapExpandableObjectConverter<MapMenuRuleProperty>))]
    public class MapMenuRuleProperty : IMapCollectionContainerPropertyInterface, IMapPropertyInterface
    {
        mapMenuRule _mapMenuRule;

        //to create the defaults
        public MapMenuRuleProperty()
        {
        }

        public MapMenuRuleProperty(mapMenuRule mapRule)
        {
            // A null argument leaves the field unset, the same as the parameterless constructor.
            if (mapRule != null)
            {
                _mapMenuRule = mapRule;
            }
        }

        public void setProperty(mapObject obj)
        {
            // The cast throws InvalidCastException if obj is a different mapObject type. A null
            // obj is stored as null.
            _mapMenuRule = (mapMenuRule)(obj);
        }

        [Category("General"),
           Description("Show this option if the condition is met"),
           DisplayName("Visible"),
           ReadOnly(false)]
        public bool visible
        {
            get 
            {
                return _mapMenuRule.visible;
            }
            set
            {
               _mapMenuRule.visible = value ? true : false;
            }
        }

        [Category("General"),
            TypeConverter(typeof(MapArrayConverter<mapMenuCondition>)),
            Editor(typeof(MapMenuConditionEditor), typeof(System.Drawing.Design.UITypeEditor)),
            DisplayName("Menu Condition"),
            ReadOnly(false),
            Description("Set the condition to run this rule")]
        public mapMenuCondition[] OptionCondition
        {
            get 
            {
                // Reading this property changes the rule: a null or empty list is replaced by one
                // new condition, so the grid never shows an empty list. The condition is linked to
                // the rule and its project after it is placed in the array.
                if (_mapMenuRule.menuconditions == null || _mapMenuRule.menuconditions.Length == 0)
                {
                    mapMenuCondition condition = new mapMenuCondition();
                    _mapMenuRule.menuconditions = new mapMenuCondition[] { condition };
                    condition.setParentReferences(_mapMenuRule,_mapMenuRule.project);
                }
                return _mapMenuRule.menuconditions;            
            }
            set
            {
                // The value is stored as given, including null or empty. The next read replaces
                // either with one default condition.
                _mapMenuRule.menuconditions = value;
            }
        }

        #region IMapCollectionContainerPropertyInterface Members

        /// <summary>
        /// No property is hidden.
        /// </summary>
        public bool isPropertyHidden(PropertyInfo Field)
        {
            return false;
        }

        /// <summary>
        /// The type argument is ignored, and the parent of the wrapped rule is returned.
        /// </summary>
        public mapObject GetMapParentObject(Type type)
        {
            return (GetMapObject().mParent);
        }

        public mapObject GetMapObject()
        {
            return _mapMenuRule;
        }

        public IMapPropertyInterface GetMapProperty()
        {
            return this;
        }

        public string GetMapObjectDescription()
        {
            return _mapMenuRule.ToString();
        }

        #endregion
}
}
