/*
 * Inherits all behaviour from MapColorEditorBase, answering true to its allowTransparent hook.
 */
using System.Drawing.Design;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapColorEditor : MapColorEditorBase
    {
        protected override bool allowTransparent()
        {
            return true;
        }
    }
}
