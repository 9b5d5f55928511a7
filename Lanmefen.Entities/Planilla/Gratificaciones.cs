/*
 * Empty type: it has no members and a constructor that does nothing.
 */
namespace Lanmefen.Entities.Planilla
{
    public class Gratificaciones
    {
        public Gratificaciones() { }
    }
}
