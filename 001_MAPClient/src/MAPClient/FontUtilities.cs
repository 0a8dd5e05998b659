/*
 * Derives screen-dependent scale factors once, in the static constructor, and exposes helpers that
 * scale layout pixel values and build fonts for fields. Height is scaled against 400 and width
 * against 300, never below 1, so a 240x320 screen keeps sizes as given while a 480x640 screen gets
 * 1.6 for both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class FontUtilities
    {
        static double resizeHeightFactor;
        static double resizeWidthFactor;
        static float fontScaleFactor;

        public static int TOUCHSCREENMINHEIGHT;

        /// <summary>
        /// Math.Round rounds halves to even by default: with a factor of 1.5, 3 gives 4 and 5 gives
        /// 8.
        /// </summary>
        public static int resizeWidth_X(int width) {
            return (int)Math.Round(width * resizeWidthFactor);
        }
        /// <summary>
        /// Unlike the int overload, the result is not rounded.
        /// </summary>
        public static float resizeWidth_X(float width) {
            return width * (float)resizeWidthFactor;
        }

        public static int resizeHeight_X(int height) {
            return (int)Math.Round(height * resizeHeightFactor);
        }

        static FontUtilities()
        {
            Rectangle ret = Screen.PrimaryScreen.Bounds;
            if (ret.Height / 400.0 > 1) resizeHeightFactor = Screen.PrimaryScreen.Bounds.Height / 400.0;
            else resizeHeightFactor = 1;
            
            if (Screen.PrimaryScreen.Bounds.Width / 300.0 > 1) resizeWidthFactor = Screen.PrimaryScreen.Bounds.Width / 300.0;
            else resizeWidthFactor = 1;
            
            fontScaleFactor = getFontScaleFactor();

            TOUCHSCREENMINHEIGHT = 35;
        }

        /// <summary>
        /// Returns 160/240, about 0.667, for a 240 by 320 screen and 0.5 for every other size.
        /// </summary>
        private static float getFontScaleFactor()
        {
            
            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height == 320 &&  System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width == 240)
                return (float)160.0 / (float)240.0;
            return 0.5f;
        }

        public static float FontScaleFactor
        {
            get
            {
                return FontUtilities.fontScaleFactor;
            }
        }

        public static double ResizeHeightFactor
        {
            get {
                return resizeHeightFactor;
            }
        }

        public static double ResizeWidthFactor
        {
            get
            {
                return resizeWidthFactor;
            }
        }
        
        public static int getFocusHeight(int minHeight, int height)
        {
            return height;
        }

        /// <summary>
        /// Italic takes precedence over bold, and either one replaces the default style rather than
        /// combining with it; with neither flag set, the default font's style is kept. The size
        /// comes from fontsize_int.
        /// </summary>
        public static Font setupFont(mapField mapField)
        {
            FontStyle fontStyle = ApplicationGlobals.defaultFont.Style;

            if (mapField.italic)
                fontStyle = FontStyle.Italic;
            else if (mapField.bold)
                fontStyle = FontStyle.Bold;
            return new Font(ApplicationGlobals.defaultFont.Name, (float)mapField.fontsize_int, fontStyle);
        }
    }
}
