/*
 * A GroupBox subclass that keeps its background transparent, set again on every layout pass, and
 * moves focus forward on Enter.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lanmefen.Controles
{
    public class GrpMaestro : GroupBox
    {
        void GrpMaestro_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // These arguments move forward to the next sibling even if it is not a tab stop,
                // skip nested children, and stop at the last control without wrapping.
                FindForm().SelectNextControl(this, true, false, false, false);
            }
        }

        public GrpMaestro()
        {
            this.Layout += new LayoutEventHandler(GrpMaestro_Layout);
            this.KeyPress += new KeyPressEventHandler(GrpMaestro_KeyPress);
            this.BackColor = Color.Transparent;
        }

        private void GrpMaestro_Layout(object sender, LayoutEventArgs e)
        {
            BackColor = Color.Transparent;
        }

    }
}
