/*
 * Adapts a mapChartLine for a property grid, exposing only the table column the line is bound to.
 * The line comes from the constructor or from setProperty. A null passed to setProperty leaves the
 * current line in place, so the parameterless constructor leaves the wrapper empty until a
 * non-null line is set.
 */
using System;
using Bravinix.ProjectObjectModel;
using System.ComponentModel;
using System.Drawing.Design;
using Bravinix.Utils;
using System.Windows.Forms.Design;
using System.Reflection;

namespace Bravinix.AppBuilder.Library
{
    [TypeDescriptionProvider(typeof(MapPropertyTypeDescriptionProvider<MapFieldProperty>))]
    public class MapLinesProperty : IMapCollectionContainerPropertyInterface, IMapPropertyInterface
    {
        private mapChartLine _mapLine;

        private bool settingDefaults = false;

        public MapLinesProperty()
        {
        }

        public MapLinesProperty(mapChartLine line)
        {
            _mapLine = line;
        }

        public void setProperty(mapObject obj)
        {
            if (obj != null)
            {
                _mapLine = (mapChartLine)obj;
            }
        }

        /// <summary>
        /// MapTableFieldConverter supplies the choices, and ReadOnly(true) stops the grid from
        /// editing this value directly.
        /// </summary>
        [TypeConverter(typeof(MapTableFieldConverter))]
        [Category("Data")]
        [DisplayName("Table Column")]
        [Description("Set the column in the Table that is linked to this field")]
        [ReadOnly(true)]
        public string Datasource
        {
            get { return _mapLine.column; }
            set
            {
                // An empty selection is stored as null, so "no column" always has a single
                // representation on the line.
                if (value == "")
                {
                    value = null;
                }
                _mapLine.column = value;
            }
        }

        public bool isPropertyHidden(PropertyInfo Field)
        {
            return false;
        }

        public mapObject GetMapParentObject(Type type)
        {
            return GetMapObject().mParent;
        }

        public mapObject GetMapObject()
        {
            return _mapLine;
        }

        public IMapPropertyInterface GetMapProperty()
        {
            return this;
        }

        public string GetMapObjectDescription()
        {
            return _mapLine.ToString();
        }
    }
}
