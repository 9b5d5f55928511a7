/*
 * Reads the family-link list and, for a given link id, the list from
 * Consultar_AcreditaViculoFamiliar; both come from the data layer unchanged.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.InformePlanilla;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class VinculoFamiliar
    {
        public static List<Item> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_ViculoFamiliar();
        }

        public static List<Item> Consultar_Acredita_Vinculo(int id_Vinculo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_AcreditaViculoFamiliar(id_Vinculo);
        }
    }
}
