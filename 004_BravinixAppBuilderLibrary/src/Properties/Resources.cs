/*
 * Hands out the publish page's images as bitmaps looked up by name in the assembly's embedded
 * resource set. Every property goes through one ResourceManager, made on first use and then shared
 * by all of them.
 */
namespace Bravinix.AppBuilder.Library.Properties {
    /// <summary>
    ///   The images of the publish page and the IPA progress window, looked up by name. The build
    ///   makes their resources as blank placeholders (blankres/), the pictures are not in the tree.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name has to match the embedded resource's manifest name; if it does
                    // not, GetObject throws MissingManifestResourceException.
                    resourceMan = new global::System.Resources.ResourceManager("Bravinix.AppBuilder.Library.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap AppleLogo {
            // If the name is missing from the set, GetObject returns null and the cast passes null
            // on. An object that is not a Bitmap throws InvalidCastException instead.
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("AppleLogo"))); }
        }
        
        internal static System.Drawing.Bitmap androidLogo {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("androidLogo"))); }
        }
        
        internal static System.Drawing.Bitmap blackberrylogo {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("blackberrylogo"))); }
        }
        
        internal static System.Drawing.Bitmap WMLogo {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("WMLogo"))); }
        }
        
        internal static System.Drawing.Bitmap removeall {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("removeall"))); }
        }
        
        internal static System.Drawing.Bitmap reddragon {
            // Lookups are by exact name, so the mixed casing of these names must match the
            // resource entries.
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("reddragon"))); }
        }
    }
}
