/*
 * Reads the full Beneficios list from the data layer, with no filter, and returns it unchanged.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.General;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Beneficios
    {
        public static List<Lanmefen.Entities.General.Beneficios> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Beneficios();
        }
    }
}
