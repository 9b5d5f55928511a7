/*
 * Reads the percibo lists from the data layer: one call each for the ingreso, descuento and
 * tributo entries, matching the three kinds coded 1 to 3 in Comun.Tipo_Percibo, and one more
 * through Consultar_PerciboAll, each returned unchanged.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.InformePlanilla;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class TipoPercibo
    {
        public static List<Item> Consultar_Ingreso()
        {
            return DataAccessHelper.GetDataAccess().Consultar_PerciboIngreso();
        }

        public static List<Item> Consultar_Descuento()
        {
            return DataAccessHelper.GetDataAccess().Consultar_PerciboDescuento();
        }

        public static List<Item> Consultar_Tributo()
        {
            return DataAccessHelper.GetDataAccess().Consultar_PerciboTributo();
        }

        public static List<Item> Consultar_All()
        {
            return DataAccessHelper.GetDataAccess().Consultar_PerciboAll();
        }
    }
}
