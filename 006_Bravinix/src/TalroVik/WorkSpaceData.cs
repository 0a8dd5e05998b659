/*
 * Holds a symbol table of values and a table of procedure nodes. Procedure names are upper-cased
 * both when stored and when looked up, so lookups ignore case. isEmpty is true only when both
 * tables are empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bravinix.TalroVik
{
    public class WorkSpaceData
    {

        private Dictionary<String, Value> symTab;
        private Dictionary<String, Node> procSpace = new Dictionary<string, Node>();
        public WorkSpaceData()
        {
            symTab = new Dictionary<String, Value>();
        }

        public Dictionary<String, Value> getSymTab()
        {
            return symTab;
        }

        public Boolean isEmpty()
        {
            return symTab.Count == 0 && procSpace.Count == 0;
        }

        public void putProc(String key, Node val)
        {
            // Storing the same name again replaces the earlier node.
            procSpace[key.ToUpper()] = val;
        }

        public Node getProc(String key)
        {
            Node val = null;
            String lbl = key.ToString().ToUpper();

            if (procSpace.ContainsKey(lbl))
            {
                val = procSpace[lbl];
                return val;
            }
            return null;
        }
    }
}
