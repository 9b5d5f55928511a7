/*
 * A ContainerControl subclass that adds no behaviour of its own.
 */
using System.Windows.Forms;

namespace Lanmefen.Controles
{
    public class CtnMaestro : ContainerControl
    {
        public CtnMaestro()
        {

        }
    }
}
