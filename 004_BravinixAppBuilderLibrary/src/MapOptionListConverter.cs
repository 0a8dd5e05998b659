/*
 * Builds the list of screens a ShowScreen action can open by walking the project around the
 * action: its own grid's or application's forms, grid forms of the current and top-level forms,
 * then the forms of other applications. Each entry carries a kind prefix, and nested ids are
 * joined with "::".
 */
using System.Collections.Generic;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// The screens a ShowScreen (changeMap) action can open, written the way mapAction.Check and
    /// the client read them: "Form: id", "Toplevel: id", "GridForm: grid::form",
    /// "TopLevelGridForm: form::grid::form" and "App: application::form".
    /// </summary>
    public class MapOptionListConverter
    {
        public static List<string> getOptionIds(mapAction action)
        {
            List<string> ids = new List<string>();
            mapApplication app = action.getApplication();
            if (app == null)
                return ids;

            // An action owned directly by the application offers only the application's forms,
            // plus the other applications below.
            if (action.mParent is mapApplication)
            {
                addOptionIds(ids, "Form: ", app.forms);
            }
            else
            {
                // Otherwise the grid's own forms come first, then the application's forms as
                // Toplevel entries.
                mapGrid grid = action.getGrid();
                if (grid != null)
                    addOptionIds(ids, "Form: ", grid.forms);

                addOptionIds(ids, "Toplevel: ", app.forms);

                mapOption option = action.getOption();
                if (option != null)
                {
                    foreach (mapGrid g in option.GridObjects)
                        addOptionIds(ids, "GridForm: " + g.id + "::", g.forms);
                }

                if (app.forms != null)
                {
                    // For example, form "orders" with grid "lines" holding form "edit" gives
                    // "TopLevelGridForm: orders::lines::edit".
                    foreach (mapOption form in app.forms)
                    {
                        foreach (mapGrid g in form.GridObjects)
                            addOptionIds(ids, "TopLevelGridForm: " + form.id + "::" + g.id + "::", g.forms);
                    }
                }
            }

            foreach (mapApplication other in action.project.applications.application)
            {
                if (other != app)
                    addOptionIds(ids, "App: " + other.name + "::", other.forms);
            }
            return ids;
        }

        private static void addOptionIds(List<string> ids, string prefix, mapOption[] forms)
        {
            if (forms == null)
                return;
            foreach (mapOption form in forms)
            {
                // Forms with an empty id are left out.
                if (!mapObject.IsEmpty(form.id))
                    ids.Add(prefix + form.id);
            }
        }
    }
}
