/*
 * An internal class with no members, so it adds no behaviour.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.General;

namespace Lanmefen.Business
{
    class Feriados
    {
    }
}
