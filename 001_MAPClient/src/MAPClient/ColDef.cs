/*
 * Stores one column's definition: its name, field type, synch flag and position index, which the
 * table descriptor assigns as 0, 1, 2… in the order columns are added.
 */
using System;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    class ColDef
    {
        protected mapFieldDefType columnType;
        public Boolean Synch;
        public String name;
        public int colindex;

        public mapFieldDefType getColumnType()
        {
            return columnType;
        }

        public ColDef(String name, mapFieldDefType type, Boolean Synch, int colindex)
        {
            this.name = name; this.Synch = Synch; this.columnType = type;
            this.colindex = colindex;
        }
    }
}
