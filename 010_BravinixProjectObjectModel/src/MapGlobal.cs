using System;
using System.Windows.Forms;

namespace Bravinix.ProjectObjectModel
{
	public class MapGlobal
	{
		/// <summary>
		/// Sizes are scaled as the client's FontUtilities scales them: by height / 400 and width / 300
		/// of the primary screen, never below 1, computed once when the class is first used.
		/// </summary>
		public static double resizeHeightFactor = Math.Max(1, Screen.PrimaryScreen.Bounds.Height / 400.0);
		public static double resizeWidthFactor = Math.Max(1, Screen.PrimaryScreen.Bounds.Width / 300.0);
		public static int textPadding = (int)Math.Round(3 * resizeHeightFactor);
		public static int fieldPadding = (int)Math.Round(3 * resizeWidthFactor);
		/// <summary>
		/// Throwaway scrollbars are created only to read the platform's default scrollbar sizes.
		/// </summary>
		public static int verticalScrollbarWidth = new VScrollBar().Width;
		public static int horizontalScrollbarHeight = new HScrollBar().Height;
		
		/// <summary>
		/// FontUtilities.FontScaleFactor: 160/240 on a 240x320 screen, else 0.5.
		/// </summary>
		public static float BB_WM_fontscaling = (Screen.PrimaryScreen.Bounds.Height == 320 && Screen.PrimaryScreen.Bounds.Width == 240) ? (float)160.0 / (float)240.0 : 0.5f;
		
		public static mapColors backcolor = mapColors.White;
		public static mapColors bordercolor = mapColors.DarkGray;
		public static mapColors forecolor = mapColors.Black;
		public static mapColors focuscolor = mapColors.LightGreen;
	}
}
