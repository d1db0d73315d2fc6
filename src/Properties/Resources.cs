/*
 * Lazily creates one ResourceManager over the embedded RenreNor.Properties.Resources set on first
 * access and reads the two icons from it by name.
 */
using System.Drawing;
using System.Resources;

namespace RenreNor.Properties
{
    /// <summary>
    /// 程序资源（图标）.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null) resourceMan = new ResourceManager("RenreNor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Icon key
        {
            get { return (Icon)ResourceManager.GetObject("key"); }
        }

        internal static Icon _2
        {
            get { return (Icon)ResourceManager.GetObject("_2"); }
        }
    }
}
