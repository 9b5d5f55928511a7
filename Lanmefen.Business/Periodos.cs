/*
 * Returns the accounting Periodos list from the data layer in full, with no filter applied here.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Contabilidad;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Periodos
    {
        public static List<Lanmefen.Entities.Contabilidad.Periodos> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Periodos();
        }
    }
}
