/*
 * Returns the Pais lookup list from the data layer as Item entries.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Pais
    {
        public static List<Item> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Pais();
        }
    }
}
