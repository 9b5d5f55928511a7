/*
 * A ContextMenuStrip subclass that adds no behaviour of its own.
 */
using System.Windows.Forms;

namespace Lanmefen.Controles
{
    public class CmsMaestro : ContextMenuStrip
    {
        public CmsMaestro()
        {

        }
    }
}
