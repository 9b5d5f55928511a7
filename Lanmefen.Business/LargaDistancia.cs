/*
 * Returns the LargaDistancia list from the data layer in full, with no filtering or caching here.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.General;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class LargaDistancia
    {
        public static List<Lanmefen.Entities.General.LargaDistancia> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_LargaDistancia();
        }
    }
}
