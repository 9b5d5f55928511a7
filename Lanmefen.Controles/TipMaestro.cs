/*
 * A ToolTip subclass that shows balloon tips with an info icon and a fixed title string.
 */
using System.Windows.Forms;

namespace Lanmefen.Controles
{
    public class TipMaestro : ToolTip
    {
        public TipMaestro()
        {
            this.IsBalloon = true;
            this.ToolTipTitle = "Empresa Ejemplo";
            this.ToolTipIcon = ToolTipIcon.Info;
        }
    }
}
