/*
 * A map color editor that differs from MapColorEditorBase only by returning false from
 * allowTransparent.
 */
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Bravinix.AppBuilder.Library
{
    public class MapColorEditorNoTransparency : MapColorEditorBase
    {
        protected override bool allowTransparent()
        {
            return false;
        }
    }
}
