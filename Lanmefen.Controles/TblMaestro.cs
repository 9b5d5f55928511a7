/*
 * A TableLayoutPanel subclass that adds no behaviour of its own.
 */
using System.Windows.Forms;

namespace Lanmefen.Controles
{
    public class TblMaestro : TableLayoutPanel
    {
        public TblMaestro()
        {

        }
    }
}
