using System.Windows.Forms;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Text box for a text the project may translate. The text shown and typed is that of the
    /// project's selected language (callers read and write it through getResourceString);
    /// disableLocalization marks a text that is never translated, such as a script name.
    /// </summary>
    public class ResourceEditControl : TextBox
    {
        private mapProject project;
        public bool disableLocalization = false;

        public void setProject(mapProject project)
        {
            this.project = project;
        }
    }
}
