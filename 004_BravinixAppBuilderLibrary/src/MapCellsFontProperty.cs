/*
 * Exposes a mapCellsFont model object to a property grid so its bold, italic and size settings can
 * be edited, with each change written straight into the wrapped object. The constructor replaces
 * null with a new mapCellsFont, and setProperty can later swap in another object. The size setter
 * adds one rule across objects: a column font inside a vertically laid-out grid may not be larger
 * than that grid's own cell font.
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
    public class MapCellsFontProperty: IMapPropertyInterface
    {
        private mapCellsFont _mapCellsFont;

        public MapCellsFontProperty(mapCellsFont mapCellsFont)
        {
            if (mapCellsFont != null)
            {
                _mapCellsFont = mapCellsFont;
            }
            else
            {
                _mapCellsFont = new mapCellsFont();
            }
        }

        public void setProperty(mapObject obj)
        {
            // The cast throws InvalidCastException for any mapObject that is not a mapCellsFont.
            _mapCellsFont = (mapCellsFont)obj;
        }

        [Category("Appearance")]
        [Description("Set Bold Font.")]
        [ReadOnly(false)]
        [DisplayName("Bold")]
        public bool bold
        {
            get { return _mapCellsFont.bold; }
            set { _mapCellsFont.bold = value; }
        }

        [ReadOnly(false)]
        [Category("Appearance")]
        [DisplayName("Font Size")]
        [Description("Set Font Size. (6 .. 99)")]
        public string height
        {
            get { return _mapCellsFont.height; }
            set {

                // The bounds 6 and 99 go to MapPropertyHelpers.checkIntValue, and the string it
                // returns, not the raw input, is what gets stored at the end.
                string ret = MapPropertyHelpers.checkIntValue(6, 99, value, false);
              
                if (_mapCellsFont.mParent is mapColumn)
                {
                    // A column's parent's parent is cast to mapGrid here, so this cast throws if
                    // that ancestor is anything else.
                    mapGrid lClass = (mapGrid)_mapCellsFont.mParent.mParent;
                    if (lClass.layout == mapGridLayout.vertical)
                    {
                        int n1 = int.Parse(value);

                        // Example: if the grid's cell font height is 12, entering 14 for a column
                        // font throws, while 12 or 10 is accepted; horizontal grids skip this
                        // check.
                        if (n1 > lClass.cellsfont.height_int)
                        {
                            throw new ArgumentOutOfRangeException("In a vertical grid, height of each cell font must be less than or equal to the main grid font height, which is " + lClass.cellsfont.height_int);
                        }
                    }
                }

               _mapCellsFont.height = ret;
               
            }
        }

        [Description("Set Italic Font.")]
        [Category("Appearance")]
        [ReadOnly(false)]
        [DisplayName("Italic")]
        public bool italic
        {
            get { return _mapCellsFont.italic; }
            set { _mapCellsFont.italic = value; }
        }

        

        public bool isPropertyHidden(PropertyInfo Field)
        {
            return false;
        }

        public mapObject GetMapParentObject(Type type)
        {
            // The type argument is ignored; the result is always the wrapped font's mParent.
            return GetMapObject().mParent;
        }

        public mapObject GetMapObject()
        {
            return _mapCellsFont;
        }

        public IMapPropertyInterface GetMapProperty()
        {
            return this;
        }

        public string GetMapObjectDescription()
        {
            return _mapCellsFont.ToString();
        }
    }
}
