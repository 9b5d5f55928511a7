/*
 * Single unfiltered read of Upgrate records, returned exactly as Consultar_Upgrate yields them.
 */
using System.Collections.Generic;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Sistema;
using System.Transactions;

namespace Lanmefen.Business
{
    public class Upgrate
    {
        public static List<Lanmefen.Entities.Sistema.Upgrate> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Upgrate();
        }
    }
}
