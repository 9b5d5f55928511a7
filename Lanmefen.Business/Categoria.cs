/*
 * Returns the CategoriaOcupacional list from the data layer as Item entries, unchanged.
 */
using Lanmefen.Entities;
using System.Collections.Generic;
using Lanmefen.Data.DataAccessLayer;

namespace Lanmefen.Business
{
    public class Categoria
    {
        public static List<Item> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_CategoriaOcupacional();
        }
    }
}
