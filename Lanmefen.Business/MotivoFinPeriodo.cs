/*
 * Returns the list from Consultar_FinPeriodo as Item entries, with no filtering here.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class MotivoFinPeriodo
    {
        public static List<Item> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_FinPeriodo();
        }
    }
}
