// Resources of UDGate: WS000002 is a blank placeholder for the missing banner image.
namespace UDTran_Julius.Properties
{
    internal class Resources
    {
        static System.Resources.ResourceManager resourceMan;
        internal static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("UDTran_Julius.Properties.Resources", typeof(Resources).Assembly));
        internal static System.Drawing.Bitmap WS000002 => (System.Drawing.Bitmap)ResourceManager.GetObject("WS000002");
    }
}
