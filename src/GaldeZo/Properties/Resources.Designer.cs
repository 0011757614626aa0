namespace GaldeZo.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("GaldeZo.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap USB_DISCONNECTED { get { return (Bitmap)ResourceManager.GetObject("USB_DISCONNECTED"); } }
        internal static Bitmap USB { get { return (Bitmap)ResourceManager.GetObject("USB"); } }
        internal static Bitmap refresh { get { return (Bitmap)ResourceManager.GetObject("refresh"); } }
        internal static Bitmap excel { get { return (Bitmap)ResourceManager.GetObject("excel"); } }
        internal static Bitmap print { get { return (Bitmap)ResourceManager.GetObject("print"); } }
        internal static Bitmap save { get { return (Bitmap)ResourceManager.GetObject("save"); } }
        internal static Bitmap open { get { return (Bitmap)ResourceManager.GetObject("open"); } }
    }
}
