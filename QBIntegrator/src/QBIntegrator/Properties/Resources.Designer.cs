namespace QBIntegrator.Properties
{
    /// <summary>
    /// Typed access to Resources.resx (the toolbar and button images; blank placeholders).
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new System.Resources.ResourceManager("QBIntegrator.Properties.Resources", typeof(Resources).Assembly);

        internal static System.Drawing.Bitmap Trash_16 => (System.Drawing.Bitmap)ResourceManager.GetObject("Trash_16");

        internal static System.Drawing.Bitmap Export_16 => (System.Drawing.Bitmap)ResourceManager.GetObject("Export_16");

        internal static System.Drawing.Bitmap Export_32 => (System.Drawing.Bitmap)ResourceManager.GetObject("Export_32");

        internal static System.Drawing.Bitmap Previous_32 => (System.Drawing.Bitmap)ResourceManager.GetObject("Previous_32");

        internal static System.Drawing.Bitmap Next_32 => (System.Drawing.Bitmap)ResourceManager.GetObject("Next_32");

        internal static System.Drawing.Bitmap Settings_red_32 => (System.Drawing.Bitmap)ResourceManager.GetObject("Settings_red_32");

        internal static System.Drawing.Bitmap Cross => (System.Drawing.Bitmap)ResourceManager.GetObject("Cross");

        internal static System.Drawing.Bitmap Reset => (System.Drawing.Bitmap)ResourceManager.GetObject("Reset");

        internal static System.Drawing.Bitmap Link_red_32 => (System.Drawing.Bitmap)ResourceManager.GetObject("Link_red_32");
    }
}
