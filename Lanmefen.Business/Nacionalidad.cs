/*
 * Returns the Nacionalidad lookup list from the data layer as Item entries, unchanged.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Nacionalidad
    {
        public static List<Item> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Nacionalidad();
        }
    }
}
