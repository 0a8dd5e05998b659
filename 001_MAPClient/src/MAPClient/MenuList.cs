using System.Collections.Generic;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// The menu items of a screen, tab, field or grid. The before-show script of an item is made
    /// once and kept, so its parsed form is reused each time the menu opens.
    /// </summary>
    public class MenuList
    {
        private mapMenuItem[] menuitems;
        private Dictionary<mapMenuItem, Bravinix.TalroVik.TalroVik> beforeMenuScripts = new Dictionary<mapMenuItem, Bravinix.TalroVik.TalroVik>();

        public MenuList(mapMenuItem[] menuitems)
        {
            this.menuitems = menuitems;
        }

        public int size()
        {
            if (menuitems == null)
            {
                return 0;
            }
            return menuitems.Length;
        }

        public mapMenuItem[] getMapMenuItems()
        {
            return menuitems;
        }

        /// <summary>
        /// Returns null when the item has no before-show script; its rules decide then.
        /// </summary>
        public Bravinix.TalroVik.TalroVik getBeforeMenuTalroVik(mapMenuItem item)
        {
            if (item.beforeshowmenu == null)
            {
                return null;
            }
            Bravinix.TalroVik.TalroVik script;
            if (!beforeMenuScripts.TryGetValue(item, out script))
            {
                script = new Bravinix.TalroVik.TalroVik(item.beforeshowmenu, "beforeshowmenu");
                beforeMenuScripts[item] = script;
            }
            return script;
        }
    }
}
