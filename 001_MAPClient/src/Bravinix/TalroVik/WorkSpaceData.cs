using System.Collections.Generic;
using Bravinix.ProjectObjectModel;

namespace Bravinix.TalroVik
{
    /// <summary>
    /// Per-workspace storage: a symbol table of values and a separate table of procedures.
    /// Procedure names are case-insensitive; symbol names are used as given.
    /// </summary>
    public class WorkSpaceData
    {
        private Dictionary<string, Value> symTab;
        private Dictionary<string, Node> procSpace = new Dictionary<string, Node>();
        public WorkSpaceData()
        {
            symTab = new Dictionary<string, Value>();
        }

        /// <summary>
        /// Gets the symbol table. 
        /// </summary>
        /// <returns>The symbole table.</returns>
        public Dictionary<string, Value> getSymTab()
        {
            return this.symTab;
        }

        /// <summary>
        /// Determines wether or not the symbol table is empty.
        /// <br></br>Namely if nothing has been stored in the symbol table.
        /// </summary>
        /// <returns>Wether or not the symbol table is empty.</returns>
        public bool isEmpty()
        {
            return this.symTab.Count == 0 && this.procSpace.Count == 0;
        }
		
		public void putProc(string key, Node val)
		{
			// Keys are upper-cased on store and on lookup, so "Foo" and "FOO" share one slot.
			procSpace[key.ToUpper()] = val;
		}
		
		public Node getProc(string key)
		{
			Node val = null;
			string ukey = key.ToString().ToUpper();
			// Unknown names give null rather than throwing.
			if (procSpace.ContainsKey(ukey))
			{
				val = procSpace[ukey];
				return val;
			}
			return null;
		}
    }
}
