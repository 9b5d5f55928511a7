using System.Drawing;

namespace Lanmefen.Controles.Properties
{
    /// <summary>
    /// Images of the controls. The 'wait' picture is a blank 16x16 placeholder: its art is missing.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap wait
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
