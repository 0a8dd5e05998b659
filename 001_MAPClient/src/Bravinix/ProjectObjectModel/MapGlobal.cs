/*
 * Shared static layout and color defaults, set once when the class is first used: padding and font
 * scale come from FontUtilities, and colors come from mapColors.
 */
using System.Windows.Forms;
using MAPClient;

namespace Bravinix.ProjectObjectModel
{
	public class MapGlobal
	{
		public static int textPadding = FontUtilities.resizeHeight_X(3);
		public static int fieldPadding = FontUtilities.resizeWidth_X(3);
		/// <summary>
		/// Scroll bar sizes are read from newly created scroll bar controls that keep their default
		/// size.
		/// </summary>
		public static int verticalScrollbarWidth = new VScrollBar().Width;
		public static int horizontalScrollbarHeight = new HScrollBar().Height;
		
		public static float BB_WM_fontscaling = FontUtilities.FontScaleFactor;
		
		public static mapColors backcolor = mapColors.White;
		public static mapColors bordercolor = mapColors.DarkGray;
		public static mapColors forecolor = mapColors.Black;
		public static mapColors focuscolor = mapColors.LightGreen;
	}
}
